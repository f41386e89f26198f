// Plain stand-in for the Unity engine, written for this project: not Unity's code. Components, and
// the Behaviour 'enabled' switch with OnEnable/OnDisable.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public override string name { get { return go == null ? base.name : go.name; } set { if (go != null) go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        /// <summary>
        /// An undefined tag just gives false in this stub, while Unity reports an error for a tag
        /// that is not defined in the project.
        /// </summary>
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

        public Collider collider { get { return go.collider; } }
        public Renderer renderer { get { return go.renderer; } }
        public Animation animation { get { return go.animation; } }
        public AudioSource audio { get { return go.audio; } }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && go != null && go.activeInHierarchy)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }
}
