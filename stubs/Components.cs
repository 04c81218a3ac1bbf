// Stands in for Unity's built-in components and assets that the game's scripts use: animation,
// 2D physics bodies and colliders, sprites, camera, sound, UI text and sliders, the audio mixer.
// A plain stand-in of the engine, not Unity itself: no rendering, no physics detection, no audio
// device; art, sounds and fonts are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stands for the animator controller asset: each state's length in seconds and the behaviour
    /// that sits on a state.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        public readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        public readonly Dictionary<string, StateMachineBehaviour> behaviours = new Dictionary<string, StateMachineBehaviour>();
    }

    /// <summary>
    /// Swaps clips and keeps the state machine of the controller it overrides.
    /// </summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }

        public bool IsName(string name) => state == name;
    }

    /// <summary>
    /// Keeps the parameters; the state machine is an asset, so the host moves the state with Play.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        private string state = "";
        private float entered;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetTrigger(string name) => parameters[name] = true;

        public void Play(string stateName)
        {
            state = stateName;
            entered = Time.time;
            var controller = StateMachine();
            if (controller is object && controller.behaviours.TryGetValue(stateName, out var behaviour))
                behaviour.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var controller = StateMachine();
            float length = controller is object && controller.lengths.TryGetValue(state, out var l) ? l : 1f;
            return new AnimatorStateInfo { state = state, length = length, normalizedTime = (Time.time - entered) / length };
        }

        /// <summary>
        /// The controller whose state machine runs: an override keeps the one it overrides.
        /// </summary>
        private RuntimeAnimatorController StateMachine()
        {
            var controller = runtimeAnimatorController;
            while (controller is AnimatorOverrideController o)
                controller = o.runtimeAnimatorController;
            return controller;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) { this.collider = collider; }

        public Collider2D collider { get; }
        public Transform transform => collider.transform;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1f;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 position) => this.position = position;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime;
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Font : Object { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// One screen unit is one world unit, the screen's origin at the camera and z the depth
        /// along its forward.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * position;
    }

    public class AudioClip : Object { }

    /// <summary>
    /// There is no audio device: the source keeps its clip and whether it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        private float current, max = 1f;

        public float maxValue { get => max; set { max = value; this.value = current; } }

        /// <summary>
        /// Kept between 0 and maxValue.
        /// </summary>
        public float value { get => current; set => current = Math.Max(0f, Math.Min(value, max)); }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; }
        public Font font { get; set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";
    }
}
