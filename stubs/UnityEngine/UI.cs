// Stand-in for Unity's UI, rendering and audio components as the scripts use them: they hold the
// values that the screen would show, and fades run on the frame loop.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class BoxCollider : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class CanvasRenderer
    {
        private float alpha = 1f;

        public void SetAlpha(float value)
        {
            alpha = value;
        }

        public float GetAlpha() => alpha;
    }

    public class CanvasGroup : Behaviour
    {
        private float alphaValue = 1f;
        public bool interactable = true;

        public float alpha
        {
            get => alphaValue;
            set => alphaValue = Math.Clamp(value, 0f, 1f);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        /// <summary>Moves the rendered alpha to the target over the duration, frame by frame.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            var start = canvasRenderer.GetAlpha();
            var elapsed = 0f;
            Engine.fades.Add(() =>
            {
                // The ignoreTimeScale argument is unused and time always comes from
                // Time.deltaTime, whereas Unity can fade on unscaled time.
                elapsed += Time.deltaTime;
                var t = duration <= 0 ? 1f : Math.Min(1f, elapsed / duration);
                canvasRenderer.SetAlpha(start + (alpha - start) * t);
                return t < 1f;
            });
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        private float fill = 1f;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>The button that the host's click pressed last.</summary>
        public GameObject currentSelectedGameObject;
    }
}
