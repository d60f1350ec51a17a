/*
 * Plain value type bundling a process's user name, user domain, executable path and an
 * administrator flag; the constructor only copies its four arguments into the public fields.
 */
using System.Windows;
using System.Windows.Threading;






using System.Management;
using System.Security.Principal;


using BrineLia;

namespace BrineLia
{
    public struct ProcessInformation
    {

        public string UserName;
        public string UserDomain;
        public string ExecutablePath;
        public bool IsAdministrator;
        public ProcessInformation(string userName, string userDomain, string executablePath, bool isAdministrator)
        {
            UserName = userName;
            UserDomain = userDomain;
            ExecutablePath = executablePath;
            IsAdministrator = isAdministrator;
        }
    }
}
