/*
 * Defines a destination message and the two nested target types it can point at. A Destination
 * holds an optional description, plus optional ApplePushNotif and GooglePushNotif objects in
 * fields 2 and 3. Each target type holds two required strings. The two targets are separate
 * properties, so a destination may carry either, both or neither, and readers test each for null.
 * Every type keeps undeclared fields in its own extension store.
 */
using System.ComponentModel;

namespace shared
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "Destination")]
	public class Destination : global::ProtoBuf.IExtensible
	{
		private string _description = "";
        /// <summary>
        /// The field starts as "" and DefaultValue("") matches it. An unset or empty description is
        /// therefore left off the wire and reads back as "" rather than null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "description", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}

        private ApplePushNotif _apple_push_notif;
        /// <summary>
        /// Null by default and omitted while null. A non-null value is written as a nested message
        /// holding its two strings.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "apple_push_notif", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public ApplePushNotif apple_push_notif
        {
            get { return _apple_push_notif; }
            set { _apple_push_notif = value; }
        }

        private GooglePushNotif _google_push_notif;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "google_push_notif", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public GooglePushNotif google_push_notif
        {
            get { return _google_push_notif; }
            set { _google_push_notif = value; }
        }

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion

	}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "ApplePushNotif")]
    public class ApplePushNotif : global::ProtoBuf.IExtensible
    {
        private string _device_token;
        /// <summary>
        /// Unlike description, these strings have no DefaultValue, so an empty string is still
        /// written rather than skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "device_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string device_token
        {
            get { return _device_token; }
            set { _device_token = value; }
        }

        private string _app_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "app_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string app_id
        {
            get { return _app_id; }
            set { _app_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        #region IExtensible Members
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "GooglePushNotif")]
    public class GooglePushNotif : global::ProtoBuf.IExtensible
    {
        private string _registration_token;
        /// <summary>
        /// Same layout as ApplePushNotif, with two required strings in fields 1 and 2; only the
        /// names differ.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "registration_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string registration_token
        {
            get { return _registration_token; }
            set { _registration_token = value; }
        }

        private string _sender_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "sender_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sender_id
        {
            get { return _sender_id; }
            set { _sender_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        #region IExtensible Members
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
}
