/*
 * Scene-wide registry that starts and wires every Controller. In Awake it initializes each
 * controller and keeps dontDestroy controllers alive across scene loads, one per type; a fresh
 * duplicate of such a type is destroyed and replaced by the surviving instance. Start calls
 * Subscribe on all of them and then StartScene on the IStartSceneController, if one exists.
 * OnDestroy calls UnSubscribe on all of them. GetController<T> returns the first registered match,
 * which lets an Initialize method find other controllers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace CarEngine {
    public class Controllers : MonoBehaviour
    {
        public static string CurrentScene = "Menu";
        static Controllers _instance = null;
        /// <summary>
        /// The map is static, so it outlives scene loads; it is keyed by each controller's concrete
        /// type.
        /// </summary>
        static Dictionary<System.Type, Controller> DontDestroyHash = new Dictionary<System.Type, Controller>();
        [SerializeField] List<Controller> AllControllres;
        public static Controllers Instance {
            get {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<Controllers>();
                    // The list is rebuilt by a scene search when the serialized list is empty or
                    // holds an entry that Unity reports as destroyed.
                    if (_instance.AllControllres == null || _instance.AllControllres.Count == 0 || _instance.AllControllres.Exists(ctrl => !ctrl))
                    {
                        _instance.AllControllres = FindObjectsOfType<Controller>().ToList();
                    }
                }
                return _instance;
            }
        }
        IStartSceneController startSceneController;
        public bool isInit { get; set; }

        void Awake()
        {
            // This assigns the same list object the Instance getter may have rebuilt, so changes
            // below also show through Instance.
            AllControllres = Instance.AllControllres;
            if (DontDestroyHash == null)
            {
                DontDestroyHash = new Dictionary<System.Type, Controller>();
            }
            List<Controller> deleteControllers = new List<Controller>();
            for (int i = 0; i < AllControllres.Count; i++)
            {
                Controller ctrl = AllControllres[i];
                if (ctrl is IStartSceneController)
                {
                    startSceneController = ctrl as IStartSceneController;
                }
                if (ctrl.dontDestroy)
                {
                    System.Type t = ctrl.GetType();
                    // The first controller seen for a persistent type is initialized once and
                    // moved out of scene unloading.
                    if (!DontDestroyHash.ContainsKey(t))
                    {
                        ctrl.Initialize();
                        DontDestroyOnLoad(ctrl.gameObject);
                        DontDestroyHash.Add(t, ctrl);
                    }
                    else
                    {
                        // A newer copy from a reloaded scene is queued for removal, and the
                        // surviving instance is appended so it still receives Subscribe. When the
                        // loop reaches that appended entry, it matches itself and nothing more
                        // happens.
                        if (!DontDestroyHash[t].Equals(ctrl))
                        {
                            deleteControllers.Add(ctrl);
                            AllControllres.Add(DontDestroyHash[t]);
                            Destroy(ctrl.gameObject);
                        }
                    }

                }
                else
                {
                    ctrl.Initialize();
                }
                Debug.LogFormat("<b>{0}</b> Initialized", ctrl.GetType());
            }
            // Removal is deferred until after the index loop so the entries still to be visited
            // are not shifted.
            foreach (var controller in deleteControllers) {
                AllControllres.Remove(controller);
            }
        }

        void Start()
        {
            // This runs after every Awake has initialized the controllers, so subscriptions can
            // rely on initialized peers.
            foreach (Controller ctrl in AllControllres)
            {
                ctrl.Subscribe();
            }
            if (startSceneController != null)
            {
                startSceneController.StartScene();
            }
        }

        void OnDestroy()
        {
            foreach (Controller ctrl in AllControllres)
            {
                ctrl.UnSubscribe();
            }
        }

        public static T GetController<T>() where T : Controller
        {
            // A linear scan that also matches subclasses of T; it returns null when nothing
            // matches.
            foreach (var item in Instance.AllControllres)
            {
                if(item is T)
                    return item as T;
            }
            return null;
        }
    }
}
