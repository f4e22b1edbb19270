using System;
using System.Collections.Generic;
using System.Reflection;

namespace Elvavel
{
    /// <summary>
    /// A generic object which attempts to dynamically call any methods with the
    /// appropriate name (and parameters) for any script component the user has added.
    /// </summary>
    [Serializable]
    public class ELVAVEL_ScriptObject
    {
        /// <summary>
        /// A storage class that contains the instance of the script as well as it's method's reflection information
        /// </summary>
        private class ScriptInfo
        {
            public string scriptName;
            public ELVAVEL_ScriptCallback instance;
            public List<MethodInfo> methods;

            public ScriptInfo(string scriptName, ELVAVEL_ScriptCallback instance, List<MethodInfo> methods)
            {
                this.scriptName = scriptName;
                this.instance = instance;
                this.methods = methods;
            }

            /// <summary>
            /// Called whenever the MainActor's script wants to invoke the script's overridden
            /// methods.  This method will find all methods in the script that have the name 
            /// "methodName" and invoke them all with the given parameters.
            /// </summary>
            public void Invoke(string methodName, object[] param)
            {
                for (int j = 0; j < methods.Count; ++j)
                {
                    if (methodName == methods[j].Name)
                    {
                        // A param array that does not match a method's signature makes
                        // MethodInfo.Invoke throw instead of skipping that method.
                        methods[j].Invoke(instance, param);
                    }
                }
            }
        }

        Dictionary<string, ScriptInfo> scripts = new Dictionary<string, ScriptInfo>();
        public bool Initialized { get; private set; }
        /// <summary>
        /// List of scripts that will be added to the scripts dictionary after InitializeScripts is called.
        /// </summary>
        public List<string> scriptList = new List<string>();

        /// <summary>
        /// The script name is both the dictionary key and the type name passed to Type.GetType, so
        /// it must be resolvable from this assembly or be assembly-qualified.
        /// </summary>
        public void AddScript(string scriptName, MapObject mapObjectToAttachToScript, bool addToList = true)
        {
            if (scripts.ContainsKey(scriptName))
            {
                // Duplicates throw before scriptList is touched, so a rejected name is never added
                // to the list.
                throw new Exception("ELVAVEL: Cannot add the same script to a mapObject more than once.");
            }

            if (addToList)
            {
                scriptList.Add(scriptName);
            }

            ELVAVEL_ScriptCallback script = (ELVAVEL_ScriptCallback)Reflection_GetInstance(scriptName);
            script.SetMapObject(mapObjectToAttachToScript);
            // GetMethods returns only public methods, including inherited ones, which is why the
            // public virtual hooks are found.
            List<MethodInfo> methods = new List<MethodInfo>(script.GetType().GetMethods());
            scripts.Add(scriptName, new ScriptInfo(scriptName, script, methods));
        }

        /// <summary>
        /// With removeFromList false the name stays in scriptList and comes back on the next
        /// Initialize.
        /// </summary>
        public void RemoveScript(string scriptName, bool removeFromList = true)
        {
            if (!scripts.ContainsKey(scriptName))
            {
                throw new Exception("Attempted to remove a script which doesn't exist");
            }

            if (removeFromList)
            {
                scriptList.Remove(scriptName);
            }
            
            scripts.Remove(scriptName);
        }

        /// <summary>
        /// Calls all attached script's methods that are named "methodName"
        /// with the given parameters.
        /// </summary>
        public void CallScript(string methodName, params object[] param)
        {
            // Call order follows the dictionary's enumeration order, which is not guaranteed to
            // match the order the scripts were added.
            foreach (var kvpScriptInfo in scripts)
            {
                kvpScriptInfo.Value.Invoke(methodName, param);
            }
        }

        /// <summary>
        /// Instantiates all scripts in the script list member.
        /// </summary>
        public void Initialize(MapObject mapObjectToAttachToScript)
        {
            // Initialized is set before the loop, so it is already true if an AddScript call
            // throws partway through.
            Initialized = true;

            for (int i = 0; i < scriptList.Count; ++i)
            {
                // The names are already in scriptList, so passing false keeps them from being
                // appended twice while the list is being iterated.
                AddScript(scriptList[i], mapObjectToAttachToScript, false);
            }
        }

        private static object Reflection_GetInstance(string fullQualifiedName)
        {
            Type type = Type.GetType(fullQualifiedName);
            if (type == null)
            {
                // Type.GetType searches only the calling assembly and mscorlib unless the name is
                // assembly-qualified.
                throw new Exception("Could not find: " + fullQualifiedName); //The assembly may not be included in Unity's Player Settings.
            }
            // The script type needs a public parameterless constructor.
            return Activator.CreateInstance(type);
        }
    }
}
