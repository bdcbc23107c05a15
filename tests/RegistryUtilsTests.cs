/*
 * Tests RegistryUtils' reads and writes of the framework settings under HKEY_LOCAL_MACHINE,
 * including the defaults for missing or wrongly typed values. The constructor records the highest
 * key on the settings path that did not exist yet, plus any values already in the settings key,
 * and then deletes the settings key. Dispose deletes what the tests created and writes the saved
 * values back.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Xunit;
using ZalriLio.SIPFramework.Utils;

namespace ZalriLio.SharedSSMS.Tests
{
	/// <summary>
	/// Mono keeps HKEY_LOCAL_MACHINE in files; each test starts without the settings key and puts
	/// back whatever was there before.
	/// </summary>
	public class RegistryUtilsTests : IDisposable
	{
		private const string c_SettingsPath = @"Software\ZalriLio\SIPFramework\Settings";
		/// <summary>
		/// The shallowest key on the settings path that was missing before the test. It is null
		/// when every key existed.
		/// </summary>
		private readonly string m_FirstCreatedKey;
		/// <summary>
		/// Null unless the settings key existed, in which case it holds its values to restore.
		/// </summary>
		private readonly Dictionary<string, object> m_SavedValues;

		public RegistryUtilsTests()
		{
			// Opening HKLM\Software makes Mono create it, so whether it is there is read from the names.
			if (!Array.Exists(Registry.LocalMachine.GetSubKeyNames(), name => String.Equals(name, "Software", StringComparison.OrdinalIgnoreCase)))
				m_FirstCreatedKey = "Software";
			// Stops at the first missing key, since every deeper key on the path is missing too.
			foreach (var path in new[] { @"Software\ZalriLio", @"Software\ZalriLio\SIPFramework", c_SettingsPath })
			{
				if (m_FirstCreatedKey != null)
					break;
				using (var key = Registry.LocalMachine.OpenSubKey(path))
				{
					if (key == null)
						m_FirstCreatedKey = path;
					else if (path == c_SettingsPath)
					{
						m_SavedValues = new Dictionary<string, object>();
						foreach (var name in key.GetValueNames())
							m_SavedValues[name] = key.GetValue(name);
					}
				}
			}
			// Passing false makes the delete a no-op when the key is absent.
			Registry.LocalMachine.DeleteSubKeyTree(c_SettingsPath, false);
		}

		public void Dispose()
		{
			// Deleting the first created key removes everything the test made beneath it. When the
			// whole path already existed, only the settings key is removed before its old values
			// are restored.
			Registry.LocalMachine.DeleteSubKeyTree(m_FirstCreatedKey ?? c_SettingsPath, false);
			if (m_SavedValues != null)
			{
				using (var key = Registry.LocalMachine.CreateSubKey(c_SettingsPath))
				{
					foreach (var saved in m_SavedValues)
						key.SetValue(saved.Key, saved.Value);
				}
			}
		}

		private static void SetStoredValue(string name, object value)
		{
			// CreateSubKey opens the key, or creates it if the test deleted it.
			using (var key = Registry.LocalMachine.CreateSubKey(c_SettingsPath))
			{
				key.SetValue(name, value);
			}
		}

		[Fact]
		public void ToolbarSettings_ReadBackWhatWasWritten()
		{
			RegistryUtils.SetZalriLioToolbarItems(new List<string> { "Format SQL", "Find Object" });
			Assert.Equal(new[] { "Format SQL", "Find Object" }, RegistryUtils.GetZalriLioToolbarItems());

			// Writing an empty list reads back as empty, not as the previous items.
			RegistryUtils.SetZalriLioToolbarItems(new List<string>());
			Assert.Empty(RegistryUtils.GetZalriLioToolbarItems());

			RegistryUtils.SetZalriLioToolbarIsVisible(false);
			Assert.False(RegistryUtils.GetZalriLioToolbarIsVisible());
		}

		[Fact]
		public void IsAutoUpdateEnabled_ReadsTheDword()
		{
			// An int is stored as a DWORD, and 0 reads as disabled.
			SetStoredValue("AutoUpdate", 0);
			Assert.False(RegistryUtils.IsAutoUpdateEnabled());
		}

		[Fact]
		public void MissingKey_GivesTheDefaults()
		{
			// Without the key, toolbar items are empty, and the toolbar and auto-update both
			// default to true.
			Assert.Empty(RegistryUtils.GetZalriLioToolbarItems());
			Assert.True(RegistryUtils.GetZalriLioToolbarIsVisible());
			Assert.True(RegistryUtils.IsAutoUpdateEnabled());
		}

		[Fact]
		public void MissingOrMalformedValues_GiveTheDefaults()
		{
			// String values where the reader expects a DWORD fall back to the defaults, even "0".
			SetStoredValue("ZalriLioToolbarVisible", "no");
			SetStoredValue("AutoUpdate", "0");

			Assert.Empty(RegistryUtils.GetZalriLioToolbarItems());
			Assert.True(RegistryUtils.GetZalriLioToolbarIsVisible());
			Assert.True(RegistryUtils.IsAutoUpdateEnabled());
		}

		[Fact]
		public void RegistryPaths_SitUnderTheFrameworkKey()
		{
			Assert.Equal(@"Software\ZalriLio\SIPFramework\Plugins", RegistryUtils.PluginsRegistryPath);
			Assert.Equal(@"Software\ZalriLio\SIPFramework\", RegistryUtils.LogLevelRegistryPath);
			Assert.Equal("LogLevel", RegistryUtils.LogLevelStringName);
		}
	}
}
