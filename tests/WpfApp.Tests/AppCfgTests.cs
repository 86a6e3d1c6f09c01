/*
 * Checks AppCfg against the configurations loaded from the shipped Config.xml. It covers every
 * value of the full entry, lookup by exact name, the MainVersion fallback for Ver, project
 * attributes overridden by config attributes, and defaults for omitted switches. All tests read
 * the same statically loaded configurations, so they pass only while that file keeps these entries
 * and values.
 */
using System;
using WpfApp.Operation;
using Xunit;

namespace WpfApp.Tests
{
    /// <summary>
    /// AppCfg as the program loads it from the shipped Config.xml.
    /// </summary>
    public class AppCfgTests
    {
        [Fact]
        public void Loading_BuildsEachValueOfTheFullConfig()
        {
            AppCfg full = AppCfg.GetAppConfig("full");
            Assert.Equal("full", full.Name);
            Assert.Equal("Full Recorder", full.DevName);
            // ProID is compared as an unsigned integer, hence the u suffix.
            Assert.Equal(2002u, full.ProID);
            Assert.Equal("2026-06-20", full.VerDate);
            Assert.Equal("3.0 2026-06-01", full.Ver);
            Assert.Equal("blue", full.Theme);
            Assert.True(full.HidePanel);
            Assert.Equal("Sample Devices", full.Company);
            Assert.Equal("Full Recorder Tool", full.Programname);
            Assert.Equal("network", full.Connecttype);
            Assert.True(full.Networkedition);
            Assert.Equal("http://www.example.com", full.Homepage);
            Assert.Equal("Copyright 2026 Sample Devices", full.Copyright);
            Assert.False(full.SetComPara);
            Assert.False(full.AllowVirtual);
            Assert.False(full.Showmainlogo);
            Assert.True(full.Showlistlogo);
            Assert.True(full.MainIcoClickToSelect);
            Assert.True(full.ChannelMultiSelect);
            Assert.True(full.ShowTopLeftLogo);
            Assert.True(full.HideCamera);
        }

        [Fact]
        public void GetAppConfig_FindsEachShippedName_NullForUnknown_ThrowsForNull()
        {
            Assert.Equal("basic", AppCfg.GetAppConfig("basic").Name);
            Assert.Equal("full", AppCfg.GetAppConfig("full").Name);
            // Lookup is case-sensitive, so an unknown spelling returns null rather than throwing.
            Assert.Null(AppCfg.GetAppConfig("Full"));
            // Only a null name throws, so callers passing user input must rule out null
            // themselves.
            Assert.Throws<ArgumentNullException>(() => AppCfg.GetAppConfig(null));
        }

        [Fact]
        public void Version_WithoutOwnProgramversion_IsMainVersion()
        {
            Assert.Equal("V2.1", AppCfg.MainVersion);
            // basic sets no version of its own, so its Ver equals MainVersion.
            Assert.Equal("V2.1", AppCfg.GetAppConfig("basic").Ver);
        }

        [Fact]
        public void ProjectAttributes_AreDefaults_ConfigAttributesOverride()
        {
            AppCfg basic = AppCfg.GetAppConfig("basic");
            // Where basic sets no value, the project's assembly attributes show through, while its
            // own title replaces the project title.
            Assert.Equal("Copyright 2026 Example Instruments", basic.Copyright);
            Assert.Equal("Sample Analyzer", basic.AssemblyProduct);
            Assert.Equal("Basic Meter Tool", basic.AssemblyTitle);
            Assert.Equal("V2.1", basic.AssemblyVersion);
            AppCfg full = AppCfg.GetAppConfig("full");
            // Each attribute full sets overrides the project default; both assembly version values
            // come from its Ver.
            Assert.Equal("Full Recorder", full.AssemblyProduct);
            Assert.Equal("Sample Devices", full.AssemblyCompany);
            Assert.Equal("Full Recorder Tool", full.AssemblyTitle);
            Assert.Equal("3.0 2026-06-01", full.AssemblyVersion);
            Assert.Equal("3.0 2026-06-01", full.AssemblyFileVersion);
        }

        [Fact]
        public void OptionalSwitches_AreFalseWhenAbsent_AllowVirtualWithoutTitle()
        {
            AppCfg basic = AppCfg.GetAppConfig("basic");
            Assert.False(basic.HidePanel);
            Assert.False(basic.MainIcoClickToSelect);
            Assert.False(basic.ChannelMultiSelect);
            Assert.False(basic.ShowTopLeftLogo);
            Assert.False(basic.HideCamera);
            // Absent text values load as empty strings, not null, so callers can use them without
            // null checks.
            Assert.Equal("", basic.Theme);
            Assert.Equal("", basic.Homepage);
            // Unlike the other switches checked here, AllowVirtual is true for basic.
            Assert.True(basic.AllowVirtual);
        }
    }
}
