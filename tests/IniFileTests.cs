/*
 * Checks clsIniFile against files in the temporary folder. A missing file, section or key gives
 * the caller's default, and names match without regard to case. Values written are read back by a
 * fresh instance while comments and other sections stay, and values that do not parse fall back to
 * the default.
 */
using System;
using System.IO;
using LibFunc;
using Xunit;

// Tests share the environment (BLE_DEVICES, PATH), the working folder and the log.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class IniFileTests
    {
        /// <summary>
        /// A new name for each test, as xUnit makes a new instance per test, so tests never see
        /// each other's file.
        /// </summary>
        private readonly string m_Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");

        [Fact]
        public void MissingFileSectionOrKeyGivesDefault()
        {
            // The file does not exist yet, and the same instance reads it once it is written
            // below, so nothing is cached at construction.
            clsIniFile Ini = new clsIniFile(m_Path);
            Assert.Equal("none", Ini.ReadString("Main", "Name", "none"));

            File.WriteAllText(m_Path, "[Main]\nDriverPort=9200\n");
            Assert.Equal(7, Ini.ReadInt("Other", "DriverPort", 7));
            Assert.Equal(7, Ini.ReadInt("Main", "Missing", 7));
            Assert.Equal(9200, Ini.ReadInt("main", "driverport", 7));
        }

        [Fact]
        public void WrittenValuesAreReadBackAndOtherLinesKept()
        {
            File.WriteAllText(m_Path, "; settings\n[Main]\nDriverPort=9200\n\n[Log]\nEnable=true\n");

            new clsIniFile(m_Path).WriteString("Main", "Name", "Printer 1");
            new clsIniFile(m_Path).WriteInt("Main", "DriverPort", 9300);
            new clsIniFile(m_Path).WriteBool("New", "Flag", false);

            clsIniFile Ini = new clsIniFile(m_Path);
            Assert.Equal("Printer 1", Ini.ReadString("Main", "Name", ""));
            Assert.Equal(9300, Ini.ReadInt("Main", "DriverPort", 0));
            Assert.False(Ini.ReadBool("New", "Flag", true));
            Assert.True(Ini.ReadBool("Log", "Enable", false));
            // The leading comment line must survive the rewrites.
            Assert.Equal("; settings", File.ReadAllLines(m_Path)[0]);
        }

        [Fact]
        public void ValuesThatDoNotParseGiveDefault()
        {
            File.WriteAllText(m_Path, "[Main]\nDriverPort=abc\nEnable=1\n");

            clsIniFile Ini = new clsIniFile(m_Path);
            Assert.Equal(9100, Ini.ReadInt("Main", "DriverPort", 9100));
            Assert.True(Ini.ReadBool("Main", "Enable", true));
        }
    }
}
