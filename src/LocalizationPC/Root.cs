/*
 * Keeps one Root component on a plugin-named child object under a shared "[Root]" object, created
 * on first access to Instance or RootObject. Its Update and OnGUI just raise EventRootUpdate and
 * EventRootOnGUI, letting plain classes such as GUIClass run per-frame code without being
 * MonoBehaviours.
 */
using UnityEngine;

namespace LocalizationPC
{
    public class Root : MonoBehaviour
    {
		public delegate void DelegateEmpty();
		public event DelegateEmpty EventRootUpdate, EventRootOnGUI; //MonoBehaviour events 
        
        const string globalRootName = "[Root]";
        const string rootName = "[plugin]LocalizationPC";
        static Root instance;
		static GameObject rootObject;
        static GameObject globalRootObj;

		public static Root Instance
		{
			get
			{
				if(instance == null) InstantiateRoot();
				return instance;
			}
		}
		
		public GameObject RootObject
	    {
	        get {
	            if (rootObject == null) InstantiateRoot();
	            return rootObject;
	        }
	    }

		private static void InstantiateRoot()
		{
			// An existing "[Root]" object is reused by name, so other code can share the same
			// parent.
			globalRootObj = GameObject.Find(globalRootName);
			if(globalRootObj == null) globalRootObj = new GameObject(globalRootName);

			rootObject = new GameObject(rootName);
			rootObject.transform.parent = globalRootObj.transform;
                        
            instance = rootObject.AddComponent<Root>();
		}

        void Awake()
        {
            
        }

        void Start()
		{

		}
		
		void Update()
		{
			//MonoBehaviour events 
			if(EventRootUpdate != null) EventRootUpdate();
		}

        void OnGUI()
        {
            //MonoBehaviour events
			if(EventRootOnGUI != null) EventRootOnGUI();
        }
	}
	}
