// Stand-in for the Unity engine (not the engine): the built-in components that the scripts use.
// Nothing is drawn or heard; the audio source prints what it plays, and the agent walks straight
// to its destination, with no navigation mesh.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider { }

    /// <summary>Everything is in view: OnBecameVisible is sent once, the first frame it is active and enabled.</summary>
    public class Renderer : Behaviour
    {
        internal bool seen;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public float GetFloat(string name)
        {
            return parameters.GetValueOrDefault(name);
        }

        public bool GetBool(string name)
        {
            return GetFloat(name) != 0;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value ? 1 : 0;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        /// <summary>A trigger stays set: there is no state machine to use it up.</summary>
        public void SetTrigger(string name)
        {
            parameters[name] = 1;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log(name + " plays " + clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log(name + " plays " + clip);
        }
    }

    /// <summary>Missing art: a blank placeholder with a name.</summary>
    public class AudioClip : Object { }

    public class Sprite : Object { }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>Each frame it moves toward its destination at its speed, facing its way of travel.</summary>
        void Update()
        {
            if (destination is Vector3 target && Vector3.Distance(target, transform.position) > 0)
            {
                transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
                Vector3 way = target - transform.position;
                transform.position = way.magnitude <= speed * Time.deltaTime ? target : transform.position + way.normalized * (speed * Time.deltaTime);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
