using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gravity
{
    /// <summary>
    /// A set of sprites looked up by name, held in a component's serialized field.
    /// </summary>
    [Serializable]
    public class SpriteTable
    {
        public List<Sprite> sprites = new List<Sprite>();

        /// <summary>
        /// Null when no sprite has that name.
        /// </summary>
        public Sprite GetSprite(string name)
        {
            foreach (var sprite in this.sprites)
            {
                if (sprite != null && sprite.name == name)
                {
                    return sprite;
                }
            }

            return null;
        }
    }
}
