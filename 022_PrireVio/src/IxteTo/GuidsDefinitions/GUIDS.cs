/*
 * Holds the GUID strings for the COM identities of this plugin's types. The [Guid] attributes on
 * SConnectionParams, AdditionalParams, BridaRoPropertiesWindow and IBridaRoProxy read these
 * constants, so editing one changes that type's registered identity. CLSID_BridaRoServer is the
 * only value written with braces.
 */
using System.ServiceModel;
using System.ServiceModel.Syndication;

using System.Windows.Forms;


namespace IxteTo.GuidsDefinitions
{
    public static class GUIDS
    {
        public const string CLSID_DEFINE_BridaRoPluginPlugin = "229EC28E-C8D8-4003-B7D2-B9E4D0EAAE20";
        public const string CLSID_DEFINE_BridaRoPlugin       = "e0a44c28-1c1a-4583-a1a2-ec621fb1fa52";
        public const string CLSID_DEFINE_PropWindow         = "80fd6c65-5177-4a92-ba19-9ca9de1e96ed";
        public const string CLSID_DEFINE_ConnectionParams   = "5adc2bc5-2127-4a06-8cb3-857937237905";
        public const string CLSID_DEFINE_AdditionalParams   = "c86a2afc-0314-4441-af95-5b6c0bead3f3";
        public const string CLSID_BridaRoServer = "{886e86f2-5c10-4107-bd73-3816cd0dedb7}";
        public const string UUID_IBridaRoServerHost = "acfa4dc5-5013-4024-9f4c-152880a0ada8";
        public const string UUID_CBridaRoServerHost = "b84760e2-9162-42e9-8942-0410a1b20ff7";

    }
}
