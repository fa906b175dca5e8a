/*
 * Empty subclass, so UIScrollView can be used under this name.
 */
using UnityEngine;

public class UIDraggablePanel : UIScrollView
{
}
