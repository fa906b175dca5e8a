/*
 * Scrolls a sprite layer in step with the engine's movement and swaps its sprites by background
 * name.
 */
using UnityEngine;
using FullInspector;
using System;
using System.Collections.Generic;

namespace Lanlara.AnimalGaga
{
    public class ScrollBackground : BaseBehavior
    {
        public BG_TYPE bgType;
        public float scrollSpeed = 1f;
        public ToyEngine engine;
        public float width = 0;
        public Dictionary<String, BGInfo> bgInfos;

        public enum BG_TYPE { foreground, background }

        Vector3 oldPosition;

        void Start()
        {
            oldPosition = engine.transform.position;
        }

        void Update()
        {
            // The layer moves by the engine's displacement since the last frame times scrollSpeed,
            // so a speed below 1 scrolls slower than the engine.
            transform.Translate((engine.transform.position - oldPosition) * scrollSpeed);
            oldPosition = engine.transform.position;

            // Example: width 20 and x -21 become x -1. The y and z coordinates are reset to 0
            // here.
            if (transform.position.x < -width)
            {
                transform.position = new Vector3(width + transform.position.x, 0, 0);
            }
        }

        public void setBG(String bg)
        {
            // The name must be a key of bgInfos, because the indexer throws KeyNotFoundException
            // otherwise. The chosen sprite goes to every child SpriteRenderer.
            BGInfo bgInfo = bgInfos[bg];

            if (bgType == BG_TYPE.foreground)
            {
                foreach (var b in GetComponentsInChildren<SpriteRenderer>())
                {
                    b.sprite = bgInfo.forground;
                }
            }
            else if (bgType == BG_TYPE.background)
            {
                foreach (var b in GetComponentsInChildren<SpriteRenderer>())
                {
                    b.sprite = bgInfo.background;
                }
            }
        }
    }

    [Serializable]
    public class BGInfo
    {
        public Sprite background;
        public Sprite forground;
    }
}
