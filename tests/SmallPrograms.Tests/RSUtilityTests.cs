/*
 * Tests the registry items that read one value each from a key made fresh for every test. Each
 * item is created with its key path, value name, stored kind and default. RegValue starts with
 * what the registry holds, changing it sets IsChanged, and Apply writes the value back in the
 * stored kind. A DWord stays a DWord, and numbers or flags kept as text stay text. A missing value
 * gives the default without counting as a change. Cancel restores the value read from the registry
 * and leaves the key untouched. Dispose deletes the whole key.
 */
using System;
using Microsoft.Win32;
using RSUtility.EnumsType;
using RSUtility.Model;
using Xunit;

namespace SmallPrograms.Tests
{
    /// <summary>029: a product's values are read from the registry and written back in their own kind.</summary>
    public class RSUtilityTests : IDisposable
    {
        /// <summary>
        /// A GUID key under HKCU, so parallel or repeated runs never share values.
        /// </summary>
        private readonly string m_key = @"Software\SmallProgramsTests\" + Guid.NewGuid().ToString("N");

        public RSUtilityTests()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(m_key))
            {
                key.SetValue("Threads", 4, RegistryValueKind.DWord);
                key.SetValue("Server", "localhost", RegistryValueKind.String);
                // Ratio, Limit and Fast are stored as strings, so the items must parse them into a
                // double, an int and a bool.
                key.SetValue("Ratio", "2.5", RegistryValueKind.String);
                key.SetValue("Limit", "12", RegistryValueKind.String);
                key.SetValue("Fast", "False", RegistryValueKind.String);
            }
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(m_key, false);
        }

        /// <summary>
        /// Reads the raw value and its registry kind directly, bypassing the items.
        /// </summary>
        private object Stored(string name, out RegistryValueKind kind)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(m_key))
            {
                kind = key.GetValueKind(name);
                return key.GetValue(name);
            }
        }

        [Fact]
        public void ChangedValuesAreAppliedBackInTheirKind()
        {
            var threads = new RegItemInt("Threads", CategotyType.Other, RegistryValueKind.DWord, m_key, "Threads", "", 1, false);
            var server = new RegItemText("Server", CategotyType.Other, RegistryValueKind.String, m_key, "Server", "", "", false);
            var ratio = new RegItemDouble("Ratio", CategotyType.Other, RegistryValueKind.String, m_key, "Ratio", "", 1.0, false);
            Assert.Equal(4, threads.RegValue);
            Assert.Equal("localhost", server.RegValue);
            Assert.Equal(2.5, ratio.RegValue);
            // A value just read from the registry does not count as changed.
            Assert.False(threads.IsChanged || server.IsChanged || ratio.IsChanged);

            threads.RegValue = 8;
            server.RegValue = "example.org";
            ratio.RegValue = 0.75;
            Assert.True(threads.IsChanged && server.IsChanged && ratio.IsChanged);
            threads.Apply();
            server.Apply();
            ratio.Apply();

            Assert.Equal(8, Stored("Threads", out var k1));
            Assert.Equal(RegistryValueKind.DWord, k1);
            Assert.Equal("example.org", Stored("Server", out var k2));
            Assert.Equal(RegistryValueKind.String, k2);
            // The ratio is stored as text, parsed here with the invariant culture, so a culture
            // whose decimal mark is a comma would fail this check.
            Assert.Equal(0.75, double.Parse((string)Stored("Ratio", out var k3), System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(RegistryValueKind.String, k3);
            // Apply makes the written value the new baseline, which clears IsChanged.
            Assert.False(threads.IsChanged || server.IsChanged || ratio.IsChanged);
            Assert.False(threads.HazErrors || server.HazErrors || ratio.HazErrors);
        }

        [Fact]
        public void NumbersAndFlagsKeptAsTextAreReadAndWrittenAsText()
        {
            var limit = new RegItemInt("Limit", CategotyType.Other, RegistryValueKind.String, m_key, "Limit", "", 0, false);
            // The default of true is overridden by the stored "False".
            var fast = new RegItemBool("Fast", CategotyType.Other, RegistryValueKind.String, m_key, "Fast", "", true, false);
            Assert.Equal(12, limit.RegValue);
            Assert.False(fast.RegValue);

            limit.RegValue = 30;
            fast.RegValue = true;
            limit.Apply();
            fast.Apply();
            // The int is written back as the text "30", and the bool as "True", in the String kind
            // declared for them.
            Assert.Equal("30", Stored("Limit", out var k1));
            Assert.Equal(RegistryValueKind.String, k1);
            Assert.Equal("True", Stored("Fast", out var k2));
            Assert.Equal(RegistryValueKind.String, k2);
        }

        [Fact]
        public void AMissingValueKeepsTheDefaultAndCancelRestoresTheReadValue()
        {
            var missing = new RegItemInt("Missing", CategotyType.Other, RegistryValueKind.DWord, m_key, "Missing", "", 60000, false);
            // No "Missing" value exists, so the default 60000 is used, and it is not counted as a
            // change.
            Assert.Equal(60000, missing.RegValue);
            Assert.False(missing.IsChanged);

            var threads = new RegItemInt("Threads", CategotyType.Other, RegistryValueKind.DWord, m_key, "Threads", "", 1, false);
            threads.RegValue = 16;
            threads.Cancel();
            Assert.Equal(4, threads.RegValue);
            // Cancel restores 4 in memory, and the registry still holds 4 because 16 was never
            // applied.
            Assert.Equal(4, Stored("Threads", out _));
        }
    }
}
