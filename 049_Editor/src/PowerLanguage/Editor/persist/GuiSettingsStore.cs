using System;
using System.IO;
using Microsoft.Win32;
using PowerLanguage.Editor.persist;

internal sealed class GuiSettingsStore
	{
		#region Fields
		private string _data;
		/// <summary>
		/// Settings sit under the current user's part of a registry path built from the
		/// product's register path plus WinEDL. Save and Load both use this path, and it must stay
		/// the same for older settings to load.
		/// </summary>
		readonly static string keyPath = Registry.CurrentUser.Name + @"\SOFTWARE\"+ProductPathInfo.ProductPathInfo.RegisterPath+@"\WinEDL";
		#endregion

		#region Methods
		/// <summary>
		/// Turns a GUIData graph into a Base64 string. The result is meant to go back through
		/// Deserialize below, which expects the same formatter and encoding.
		/// </summary>
		public static string Serialize(GUIData obj)
		{
			System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			formatter.Serialize(ms, obj);
			return Convert.ToBase64String(ms.GetBuffer());
		}

		/// <summary>
		/// Accepts only Base64 produced by Serialize. Malformed Base64 throws before the stream
		/// exists. The stream is closed even when the formatter throws or the cast fails.
		/// </summary>
		public static GUIData Deserialize(string data)
		{
			MemoryStream ms = new MemoryStream(Convert.FromBase64String(data));
			try
			{
				System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				return (GUIData)formatter.Deserialize(ms);
			}
			finally
			{
				ms.Close();
			}
		}

		/// <summary>
		/// Writes the current Data string, binary-serialized, as a byte value named Data under
		/// keyPath. Load reads the same name back.
		/// </summary>
		public void Save()
		{
			//Ez a soros formatter képes objektum gráfot sorba rendezni
			System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			//Serializálandó objektumunk helye
			MemoryStream ms = new MemoryStream();
			//Serializálás
			formatter.Serialize(ms,_data);
			Registry.SetValue(keyPath, "Data", ms.GetBuffer());
		}

		/// <summary>
		/// Restores Data from the registry bytes written by Save.
		/// </summary>
		public void Load()
		{
			byte[] temp = (byte[])Registry.GetValue(keyPath, "Data", null);
			{
				MemoryStream ms = new MemoryStream(temp);
				System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				// Every type name the formatter passes to this binder is rejected, so stored data
				// can only come back as whatever needs no binding. The value read here is cast to
				// string.
				formatter.Binder = new StringOnlyBinder();
				this._data = (string)formatter.Deserialize(ms);
			}
		}

		public string GetData() { return _data; }

		public void SetData(string data) { _data = data; }

		public string Data
		{
			get
			{
				return this._data;
			}
			set
			{
				this._data=value;
			}
		}
		#endregion

		/// <summary>
		/// Throws for every assembly and type it is asked about. It never resolves a type.
		/// </summary>
		private sealed class StringOnlyBinder : System.Runtime.Serialization.SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				throw new System.Runtime.Serialization.SerializationException("Unexpected type in stored data: " + typeName);
			}
		}
	}
