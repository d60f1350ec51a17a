/*
 * Reads the BugSlayer and trace switches for the current user from the registry once, at
 * construction, into boolean fields and a Directory string. Each switch is a string value compared
 * with "True". All exceptions are swallowed, so a missing key, or a value of the wrong type,
 * leaves every switch not yet read at false and Directory at null.
 */
using System;
using Microsoft.Win32;

namespace BugSlayerClientNET
{
    class RegistrySettings
    {
        public RegistrySettings()
        {
            RegistryKey rk = null;
            try
            {
                // OpenSubKey returns null when the key is absent; the first GetValue then throws,
                // and the empty catch leaves every field at its default.
                rk = Registry.CurrentUser.OpenSubKey(@"Software\" + ProductPathInfo.ProductPathInfo.CompanyName + "\\BugSlayer");

                // A missing value comes back as null, which String.Compare orders before "True",
                // giving false. Case is ignored, so "true" also counts. A non-string value makes
                // the cast throw and stops the remaining reads.
                m_Force_Show_Errors = 0 == System.String.Compare("True", (string)rk.GetValue(@"BugSlayer\Force Show Errors"), true);
                m_Trace_Print_Thread_Id = 0 == System.String.Compare("True", (string)rk.GetValue(@"Trace\Print Thread Id"), true);
                m_Trace_Print_Time_Marker = 0 == System.String.Compare("True", (string)rk.GetValue(@"Trace\Print Time Marker"), true);
                // Defaults to "True" when the value is absent, so native format is on unless the
                // registry says otherwise.
                m_Trace_Print_Native_Format = 0 == System.String.Compare("True", (string)rk.GetValue(@"Trace\Print Native Format", "True"), true);

                // Defaults to "False" and compares case-sensitively: only the exact text True
                // turns call stacks on.
                m_Trace_Print_CallStack = 0 == System.String.Compare("True", (string)rk.GetValue(@"Trace\Print CallStack", "False"), false);

                // Read last, so any earlier exception leaves it null.
                m_Directory = (string)rk.GetValue("BugSlayer\\Log Directory");
            }
            catch (Exception)
            {
            }
        }

        public bool Force_Show_Errors
        {
            // U1 marshals the bool as one byte; setters change only this object, never the
            // registry.
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return m_Force_Show_Errors; }
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { m_Force_Show_Errors = value; }
        }

        public bool Trace_Print_Thread_Id
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return m_Trace_Print_Thread_Id; }
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { m_Trace_Print_Thread_Id = value; }
        }

        public bool Trace_Print_Time_Marker
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return m_Trace_Print_Time_Marker; }
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { m_Trace_Print_Time_Marker = value; }
        }

        public bool Trace_Print_Native_Format
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return m_Trace_Print_Native_Format; }
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { m_Trace_Print_Native_Format = value; }
        }

        public bool Trace_Print_CallStack
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return m_Trace_Print_CallStack; }
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { m_Trace_Print_CallStack = value; }
        }

        public string Directory
        {
            get { return m_Directory; }
        }


        public bool m_Force_Show_Errors;
        public bool m_Trace_Print_Thread_Id;
        public bool m_Trace_Print_Time_Marker;
        public bool m_Trace_Print_Native_Format;
        public bool m_Trace_Print_CallStack;
        public String m_Directory;
    }

}
