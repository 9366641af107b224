/*
 * Shows the UISprite on this object while the target is selected and hides it otherwise.
 */
using UnityEngine;

namespace EscapeEngine
{
    public class OutlineBackground : OnSelectEffect
    {
        UISprite _sprite;

        public override void Init(GameplayObject gameplayObject)
        {
            // Cached before subscribing, so the handlers already have the sprite.
            _sprite = GetComponent<UISprite>();

            base.Init(gameplayObject);
        }

        protected override void Activate()
        {
            _sprite.enabled = true;
        }

        protected override void Deactivate()
        {
            _sprite.enabled = false;
        }

    }
}
