/*
 * Empty subclass, so UIDragScrollView can be used under this name.
 */
using UnityEngine;

public class UIDragPanelContents : UIDragScrollView
{
}
