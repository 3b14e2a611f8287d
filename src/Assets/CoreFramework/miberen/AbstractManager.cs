/*
 * Provides a lazily created singleton base for managers that build backend connectors from
 * configuration, hosted on a GameObject that survives scene loads. Callers register connector
 * factories for the concrete manager type with RegisterModuleType, name modules with CreateModule
 * and store per-module settings with SetBackendData, then call Init. Init builds each configured
 * connector through its factory, uses a dummy connector whenever a factory is missing or a
 * connector fails to initialize, and records the results as the active modules. GetModule and
 * GetModuleType read those active modules, and delegate lists are kept per module identifier
 * beside one shared default list. Dispose tears all of this down and destroys the host GameObject.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using UnityEngine;

namespace miberen
{
    /// <summary>
    /// Pairs a module type name with the factory that builds its connector; RegisterModuleType
    /// stores it under ModuleName, and Init looks it up by the configured module type.
    /// </summary>
    public class ModuleDescriptor
    {
        /// <summary>
        /// Init calls this with the configured type and identifier; a null result, or one that is
        /// not the manager's connector type, makes Init use a dummy connector instead.
        /// </summary>
        public delegate AbstractBackendConnector factoryFunc(string moduleType, string moduleIdentifier);

        public string ModuleName { get; private set; }
        public factoryFunc FactoryFunc { get; private set; }

        public ModuleDescriptor(string moduleName, factoryFunc factoryFunction)
        {
            ModuleName = moduleName;
            FactoryFunc = factoryFunction;
        }
    }

    /// <summary>
    /// ManagerType is the concrete subclass itself, so Instance returns the derived type; this
    /// class only stores DelegateType values and never invokes them.
    /// </summary>
    public abstract class AbstractManager<ManagerType, ConnectorType, DelegateType>
        : MonoBehaviour, IManager
        where ManagerType : MonoBehaviour, IManager
        where ConnectorType : AbstractBackendConnector
    {
        #region attributes
        /// <summary>
        /// Set by Init and cleared by Dispose; while true, Init does nothing and SetBackendData
        /// ignores writes.
        /// </summary>
        protected bool IsInitialized { get; private set; }
        private static ManagerType mInstance = null;
        /// <summary>
        /// Static, so registrations outlive Dispose and DestroyInstance; the outer key is the
        /// runtime type from GetType(), so each concrete manager class has its own set of module
        /// names.
        /// </summary>
        private static Dictionary<Type, Dictionary<String, ModuleDescriptor>> mModuleTemplates = new Dictionary<Type, Dictionary<String, ModuleDescriptor>>();
        /// <summary>
        /// Per module identifier, a key/value map filled by SetBackendData before Init and handed
        /// out by GetBackendData.
        /// </summary>
        private Dictionary<String, Dictionary<String, String>> mBackendData;
        /// <summary>
        /// Module identifier mapped to module type name, as given to CreateModule; Init reads it
        /// only once.
        /// </summary>
        private Dictionary<String, String> mConfiguredModules;
        /// <summary>
        /// Connectors placed here by Init under their ModuleIdentifier, whether real or dummy.
        /// </summary>
        private Dictionary<String, ConnectorType> mActiveModules;
        /// <summary>
        /// Delegates per module identifier; mDefaultDelegates serves empty identifiers and
        /// identifiers that have no entry.
        /// </summary>
        private Dictionary<String, List<DelegateType>> mDelegates;
        private List<DelegateType> mDefaultDelegates;
        #endregion

        #region static methods

        /// <summary>
        /// The first read creates the manager, but does not call Init.
        /// </summary>
        public static ManagerType Instance
        {
            get
            {
                if (null == mInstance)
                {
                    CreateInstance();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Disposes and forgets the instance, so the next Instance read builds a fresh GameObject
        /// and manager; static factory registrations are kept.
        /// </summary>
        public static void DestroyInstance()
        {
            if (null != mInstance)
            {
                mInstance.Dispose();
                mInstance = null;
            }
        }

        private static void CreateInstance()
        {
            if (null == mInstance)
            {
                Type managerType = typeof(ManagerType);
                // The GameObject is named from the concrete manager's namespace and class name,
                // joined by "::".
                GameObject managerGO = new GameObject(managerType.Namespace + "::" + managerType.Name);
                mInstance = managerGO.AddComponent<ManagerType>();
				// Keeps the manager alive across scene loads; Dispose is what destroys it.
				DontDestroyOnLoad(managerGO);
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Runs when AddComponent creates the component; every collection starts empty, so modules
        /// and backend data are configured after the instance exists and before Init.
        /// </summary>
        protected AbstractManager()
        {
            IsInitialized = false;
            mDelegates = new Dictionary<String, List<DelegateType>>();
            mBackendData = new Dictionary<String, Dictionary<String, String>>();
            mConfiguredModules = new Dictionary<String, String>();
            mActiveModules = new Dictionary<String, ConnectorType>();
            mDefaultDelegates = new List<DelegateType>();
        }

        /// <summary>
        /// Runs once until Dispose, so modules added by CreateModule after this point never become
        /// active.
        /// </summary>
        public virtual void Init()
        {
            if (!IsInitialized)
            {
                List<ConnectorType> activateableConnectors = new List<ConnectorType>();
                foreach (KeyValuePair<String, String> configuredModule in mConfiguredModules)
                {
                    String configuredModuleIdentifier = configuredModule.Key;
                    String configuredModuleType = configuredModule.Value;

                    ConnectorType moduleToCreate = null;
                
                    Dictionary<String, ModuleDescriptor> moduleTemplates;
                    // Looks up factories for the concrete manager type; moduleTemplates stays null
                    // if none were ever registered.
                    mModuleTemplates.TryGetValue(GetType(), out moduleTemplates);
                    ModuleDescriptor moduleDescriptor;
                    if (null != moduleTemplates && moduleTemplates.TryGetValue(configuredModuleType, out moduleDescriptor))
                    {
                        // The 'as' cast gives null when the factory builds a connector of another
                        // type, which sends it down the dummy path below.
                        moduleToCreate = moduleDescriptor.FactoryFunc(configuredModuleType, configuredModuleIdentifier) as ConnectorType;
                    }

                    // fall back to dummy, if concrete module has not been found
                    if (null == moduleToCreate)
                    {
                        moduleToCreate = CreateDummyConnector(configuredModuleIdentifier);
                    }

                    // Connectors of type "metaconfig" go to the end and all others to the front,
                    // so every other connector is initialized before any metaconfig one. Example:
                    // A, metaconfig M and B enumerated in that order give [A], then [A, M], then
                    // [B, A, M].
                    if (moduleToCreate.ModuleType.Equals("metaconfig"))
                    {
                        activateableConnectors.Add(moduleToCreate);
                    }
                    else
                    {
                        activateableConnectors.Insert(0, moduleToCreate);
                    }
                }

                // fall back module
                if (activateableConnectors.Count == 0)
                {
                    String moduleIdentifier = "DummyModule";
                    ConnectorType dummyModule = CreateDummyConnector(moduleIdentifier);
                    activateableConnectors.Insert(0, dummyModule);
                }

                foreach (ConnectorType con in activateableConnectors)
                {
                    // A connector whose Init fails is replaced by a dummy under the same
                    // identifier; the dummy's own Init result is not checked.
                    if (!con.Init())
                    {
                        // init failed, fall back to dummy module
                        ConnectorType dummyConnector = CreateDummyConnector(con.ModuleIdentifier);
                        dummyConnector.Init();
                        mActiveModules.Add(dummyConnector.ModuleIdentifier, dummyConnector);
                    }
                    else
                    {
                        // con is now initialized - yeah!
                        mActiveModules.Add(con.ModuleIdentifier, con);
                    }
                }

                this.IsInitialized = true;
            }

        }

        /// <summary>
        /// Subclasses supply the fallback connector used when a factory is missing, returns an
        /// unusable object or fails to initialize.
        /// </summary>
        protected abstract ConnectorType CreateDummyConnector(String moduleIdentifier);

        /// <summary>
        /// Disposes every active connector, empties all per-instance state and destroys the host
        /// GameObject; the static instance field is cleared only when this runs through
        /// DestroyInstance.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (AbstractBackendConnector con in mActiveModules.Values)
            {
                con.Dispose();
            }

            mActiveModules.Clear();
            mConfiguredModules.Clear();
            mDelegates.Clear();
            mDefaultDelegates.Clear();
            mBackendData.Clear();
            IsInitialized = false;
            gameObject.name = String.Empty;
            Destroy(gameObject);
        }

        /// <summary>
        /// Records or replaces the module type for an identifier when the mask is Platform.ALL or
        /// matches the running platform; a later call with the same identifier overwrites the type.
        /// </summary>
        public void CreateModule(String moduleIdentifier, String moduleType, int platform = galrerel.Platform.ALL)
        {
            if (platform == galrerel.Platform.ALL || galrerel.Platform.Instance.MatchesPlatform(platform))
            {
                mConfiguredModules.Remove(moduleIdentifier);
                mConfiguredModules.Add(moduleIdentifier, moduleType);
            }
        }

        /// <summary>
        /// Ignored after Init and when key or identifier is null; a null value is stored, and a
        /// repeated key replaces its earlier value.
        /// </summary>
        public void SetBackendData(String moduleIdentifier, String key, String value)
        {
            if (!IsInitialized)
            {
                if (null != key && null != moduleIdentifier)
                {
                    Dictionary<String, String> dataMap;
					if (!mBackendData.TryGetValue(moduleIdentifier, out dataMap))
                    {
                        dataMap = new Dictionary<String, String>();
                        mBackendData.Add(moduleIdentifier, dataMap);
                    }

                    dataMap.Remove(key);
                    dataMap.Add(key, value);
                }
            }
        }

        /// <summary>
        /// Same as the three-argument overload, but applied only when the mask is ALL or matches
        /// the running platform.
        /// </summary>
        public void SetBackendData(String moduleIdentifier, String key, String value, int platform)
        {
            if (platform == galrerel.Platform.ALL || galrerel.Platform.Instance.MatchesPlatform(platform))
            {
                SetBackendData(moduleIdentifier, key, value);
            }
        }

        /// <summary>
        /// Returns the stored map itself, so caller changes affect it; an unknown identifier gets a
        /// new empty map that is not kept.
        /// </summary>
        public Dictionary<String, String> GetBackendData(String moduleIdentifier)
        {
            Dictionary<String, String> dataMap;
            if (mBackendData.TryGetValue(moduleIdentifier, out dataMap))
            {
                return dataMap;
            }
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Unknown or empty identifiers get the default list, and the list returned is the stored
        /// one, not a copy. After RemoveDelegates on an identifier its entry stays with an empty
        /// list, so that identifier then gets an empty list instead of the defaults.
        /// </summary>
        public List<DelegateType> GetDelegates(String moduleIdentifier)
        {
            if (!String.IsNullOrEmpty(moduleIdentifier) && mDelegates.ContainsKey(moduleIdentifier))
            {
                return mDelegates[moduleIdentifier];
            }
            return mDefaultDelegates;
        }

        /// <summary>
        /// Null delegates are ignored, and a delegate already in the target list is not added
        /// twice; an empty identifier targets the default list.
        /// </summary>
        public void AddDelegate(DelegateType newDelegate, String moduleIdentifier = null)
        {
            if (null == newDelegate)
            {
                return;
            }

            if (String.IsNullOrEmpty(moduleIdentifier))
            {
                if (!mDefaultDelegates.Contains(newDelegate))
                {
                    mDefaultDelegates.Add(newDelegate);
                }
                return;
            }

            if (!mDelegates.ContainsKey(moduleIdentifier))
            {
                List<DelegateType> del = new List<DelegateType>();
                del.Add(newDelegate);
                mDelegates.Add(moduleIdentifier, del);
            }
            else
            {
                if (!mDelegates[moduleIdentifier].Contains(newDelegate))
                {
                    mDelegates[moduleIdentifier].Add(newDelegate);
                }
            }
        }

        /// <summary>
        /// An empty identifier removes from the default list; unknown identifiers are ignored.
        /// </summary>
        public void RemoveDelegate(DelegateType delegateToRemove, String moduleIdentifier = null)
        {
            if (null == delegateToRemove)
            {
                return;
            }

            if (String.IsNullOrEmpty(moduleIdentifier))
            {
                mDefaultDelegates.Remove(delegateToRemove);
                return;
            }

            List<DelegateType> delegates;
            if (mDelegates.TryGetValue(moduleIdentifier, out delegates))
            {
                delegates.Remove(delegateToRemove);
            }
        }

        /// <summary>
        /// Empties the list but keeps the identifier's entry, which changes what GetDelegates
        /// returns for it.
        /// </summary>
        public void RemoveDelegates(String moduleIdentifier = null)
        {
            if (String.IsNullOrEmpty(moduleIdentifier))
            {
                mDefaultDelegates.Clear();
                return;
            }

            if (mDelegates.ContainsKey(moduleIdentifier))
            {
                mDelegates[moduleIdentifier].Clear();
            }
        }

        /// <summary>
        /// Throws ArgumentException when the name is already registered for this concrete manager
        /// type; only registrations made before Init are used by it.
        /// </summary>
        public void RegisterModuleType(ModuleDescriptor moduleDescriptor)
        {
            String moduleName = moduleDescriptor.ModuleName;
            Dictionary<String, ModuleDescriptor> moduleTemplates;
            if (!mModuleTemplates.TryGetValue(GetType(), out moduleTemplates))
            {
                moduleTemplates = new Dictionary<string, ModuleDescriptor>();
                mModuleTemplates[GetType()] = moduleTemplates;
            }
            
            ModuleDescriptor desc;
            if (moduleTemplates.TryGetValue(moduleName, out desc))
            {
                throw new ArgumentException("The module type " + moduleName + " has already been registered for this manager class");
            }
            moduleTemplates.Add(moduleName, moduleDescriptor);
        }

        /// <summary>
        /// An empty identifier returns the single active module and throws when there are zero or
        /// several, which includes any call before Init. A named identifier that is not active
        /// gives null.
        /// </summary>
        public ConnectorType GetModule(String moduleIdentifier)
        {
            if (String.IsNullOrEmpty(moduleIdentifier))
            {
                if (mActiveModules.Count == 1)
                {
                    Dictionary<String, ConnectorType>.Enumerator enumerator = mActiveModules.GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        return enumerator.Current.Value;
                    }
                    return null;
                }
                else
                {
                    throw new ArgumentException("There are " + mActiveModules.Count + " modules registered, but no module identifier has been provided");
                }


            }
            ConnectorType val = null;
            if (mActiveModules.TryGetValue(moduleIdentifier, out val))
            {
                return val;
            }
            return null;
        }

        /// <summary>
        /// Gives the connector's ModuleType, or an empty string for an identifier that is not
        /// active; an empty identifier throws in the same cases as GetModule.
        /// </summary>
        public String GetModuleType(String moduleIdentifier)
        {
            ConnectorType connector = GetModule(moduleIdentifier);
            return null != connector ? connector.ModuleType : String.Empty;
        }
        #endregion
    }
}
