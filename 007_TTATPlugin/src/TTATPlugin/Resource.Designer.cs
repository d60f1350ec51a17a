namespace TTATPlugin
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class Resource
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal Resource()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Connecting
        {
            get
            {
                return ResourceManager.GetString("Connecting", resourceCulture);
            }
        }

        internal static string ConnectionFailed
        {
            get
            {
                return ResourceManager.GetString("ConnectionFailed", resourceCulture);
            }
        }

        internal static string ConnectionLost
        {
            get
            {
                return ResourceManager.GetString("ConnectionLost", resourceCulture);
            }
        }

        internal static string ConnectionOK
        {
            get
            {
                return ResourceManager.GetString("ConnectionOK", resourceCulture);
            }
        }

        internal static string ConnectionRestored
        {
            get
            {
                return ResourceManager.GetString("ConnectionRestored", resourceCulture);
            }
        }

        internal static string Disconnect
        {
            get
            {
                return ResourceManager.GetString("Disconnect", resourceCulture);
            }
        }

        internal static string ModifyOrderError_CancelFail
        {
            get
            {
                return ResourceManager.GetString("ModifyOrderError_CancelFail", resourceCulture);
            }
        }

        internal static string ModifyOrderError_FinalState
        {
            get
            {
                return ResourceManager.GetString("ModifyOrderError_FinalState", resourceCulture);
            }
        }

        internal static string ModifyOrderError_PlaceNewFail
        {
            get
            {
                return ResourceManager.GetString("ModifyOrderError_PlaceNewFail", resourceCulture);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("TTATPlugin.Resource", typeof(Resource).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        internal static string TTPropertiesWindow_ShowProperties_Properties_Trading_Technologies_2020
        {
            get
            {
                return ResourceManager.GetString("TTPropertiesWindow_ShowProperties_Properties_Trading_Technologies_2020", resourceCulture);
            }
        }
    }
}
