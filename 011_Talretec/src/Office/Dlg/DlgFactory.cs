using System;
using System.Reflection;
using Talretec.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Creates a parameter-set dialog from the class name a command names, looking through the
    /// loaded assemblies (the program's own dialogs and the common ones here) for a
    /// ParameterSetDlg subclass of that simple name built from the control engine.
    /// </summary>
    public class DlgFactory
    {
        private readonly Talretec.Controls.Engine engine;

        public DlgFactory(Talretec.Controls.Engine engine)
        {
            this.engine = engine;
        }

        /// <summary>
        /// A new dialog, or null when the name is empty or no such dialog class exists.
        /// </summary>
        public ParameterSetDlg Create(string dlgName)
        {
            if (string.IsNullOrEmpty(dlgName))
            {
                return null;
            }

            Type dlgType = FindDlgType(dlgName);
            if (dlgType == null)
            {
                return null;
            }

            return Activator.CreateInstance(dlgType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { engine }, null) as ParameterSetDlg;
        }

        private Type FindDlgType(string dlgName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }

                foreach (Type type in types)
                {
                    if (type == null || type.Name != dlgName || type.IsAbstract || !typeof(ParameterSetDlg).IsAssignableFrom(type))
                    {
                        continue;
                    }

                    // The program's dialogs take its own engine class; any one-argument
                    // constructor that accepts this engine will do.
                    foreach (ConstructorInfo ctor in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        ParameterInfo[] parameters = ctor.GetParameters();
                        if (parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(engine))
                        {
                            return type;
                        }
                    }
                }
            }

            return null;
        }
    }
}
