using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using BeldeRia;
using Xunit;

namespace Dialogs.Tests
{
    /// <summary>The update check of the dialog that the host opens with its licence-server client.</summary>
    public class UpdateCheckTests
    {
        /// <summary>
        /// The host's client as far as the check reads it: the versions on offer. Its interop types
        /// are embedded in the dialogs' assembly, so the stand-in is made from them at run time.
        /// </summary>
        private class Manager : RealProxy
        {
            private readonly object _version;

            public Manager(Type managerType, object version) : base(managerType)
            {
                _version = version;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName != "get_Version")
                    throw new NotSupportedException(call.MethodName);
                return new ReturnMessage(_version, null, 0, call.LogicalCallContext, call);
            }
        }

        private static bool Check(string installed, string actual, string last, out string newVersion, out string url)
        {
            var dlg = new COMCheckForUpdatesDlg();
            var asm = typeof(COMCheckForUpdatesDlg).Assembly;
            Type versionType = asm.GetType("torlelio.interop.SAUVersion");
            object offer = Activator.CreateInstance(versionType);
            foreach (var field in new[] { "Actual32Version", "Actual64Version" })
                versionType.GetField(field).SetValue(offer, actual);
            foreach (var field in new[] { "Last32Version", "Last64Version" })
                versionType.GetField(field).SetValue(offer, last);
            versionType.GetField("DownloadUrl").SetValue(offer, "download");
            dlg.SetObjects(0, new Manager(asm.GetType("torlelio.interop.IAUManager"), offer).GetTransparentProxy());
            string whatsNew;
            return dlg.CheckNewVersion(installed, out newVersion, out url, out whatsNew);
        }

        [Fact]
        public void A_newer_release_is_offered_with_its_download()
        {
            string version, url;
            Assert.True(Check("12.0.5.100", "12.1.0.1", "", out version, out url));
            Assert.Equal("12.1.0.1", version);
            Assert.Equal("download", url);
        }

        [Fact]
        public void The_last_version_wins_over_the_actual_one()
        {
            string version, url;
            Assert.True(Check("12.0.5", "12.0.6", "13.0.0", out version, out url));
            Assert.Equal("13.0.0", version);
        }

        [Theory]
        [InlineData("12.0.5.100", "12.0.5.999")]   // only major, minor and build count
        [InlineData("12.0.5", "12.0.4")]
        [InlineData("12.3.0", "11.9.9")]           // a higher minor of an older major is older
        [InlineData("12.0.5", "")]
        public void The_same_or_an_older_version_is_not_offered(string installed, string offered)
        {
            string version, url;
            Assert.False(Check(installed, offered, offered, out version, out url));
            Assert.Equal("", version);
        }
    }
}
