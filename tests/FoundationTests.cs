/*
 * xUnit tests for ControlLibrary2015 helpers: VFP-style string functions, password encryption,
 * XmlSettings files, SerializeStatic, SafeFileWalk and IOExtensions file helpers, DataTable
 * conversion, colour and font helpers, JsonObject and the Firebird parameter table of
 * CustomDebuggerVisualizers. Each test builds its own data, either in a fresh folder from
 * TempFolder or in a settings file with a GUID name, so the files a test creates are its own. The
 * XmlSettings tests delete their settings file only when every assert before the delete passes,
 * and TempFolder folders stay in place. StaticSettings is shared static state: the round-trip test
 * changes its fields and relies on Deserialize to restore them, and the failed-save test
 * serializes it again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using ControlLibrary2015.Extensions.ColorExtensions;
using ControlLibrary2015.Extensions.Data;
using ControlLibrary2015.Extensions.Font;
using ControlLibrary2015.Extensions.IO;
using ControlLibrary2015.Extensions.JSON;
using ControlLibrary2015.IO;
using ControlLibrary2015.Xml;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace ControlLibrary2015.Tests
{
    public class FoundationTests
    {
        /// <summary>
        /// Creates a new, empty folder under the system temp path with a GUID name ("N" format: 32
        /// hex digits, no dashes), so each call gets a folder that no other test uses.
        /// </summary>
        static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "cl2015_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void Vfp_string_functions()
        {
            // When the length is shorter than the text, PADL keeps the leftmost characters, so
            // "12345" at 3 gives "123", not "345". When the length is longer, it pads on the left,
            // so "12" at 5 gives "00012".
            Assert.Equal("123", "12345".PADL(3, '0'));
            Assert.Equal("00012", "12".PADL(5, '0'));
            Assert.Equal("ab  ", "ab".PADR(4, ' '));
            Assert.Equal("ef", "abcdef".RIGHT(2));
            // STRTRAN replaces from left to right without overlapping matches. In "aaa", the first
            // "aa" becomes "b" and the last "a" stays, giving "ba".
            Assert.Equal("ba", "aaa".STRTRAN("aa", "b"));
            Assert.Equal("a-b-c", "a,b,c".STRTRAN(",", "-"));
            // AT with a char gives the 0-based index of the nth occurrence, or -1 when there are
            // fewer. In "a,b,c" the second comma is at index 3, and there is no third comma.
            Assert.Equal(3, "a,b,c".AT(',', 2));
            Assert.Equal(-1, "a,b,c".AT(',', 3));
            // AT with a string counts overlapping matches. "aa" starts at 0 in "aaa" and again at
            // 1, so the second occurrence is at 1. OCCURS finds "bc" twice in "abcabc".
            Assert.Equal(1, "aaa".AT("aa", 2));
            Assert.Equal(2, "abcabc".OCCURS("bc"));
        }

        [Fact]
        public void Encryption_round_trip_and_wrong_password()
        {
            // The same password must give back the plain text. A wrong password must throw
            // CryptographicException rather than return some other text.
            string cipher = EncryptionHelperV2.Encrypt("parola secreta", "pw1");
            Assert.Equal("parola secreta", EncryptionHelperV2.Decrypt(cipher, "pw1"));
            Assert.Throws<CryptographicException>(() => EncryptionHelperV2.Decrypt(cipher, "pw2"));

            // The cipher text is Base64. Flipping the lowest bit of its last byte changes the
            // data, and the test expects decryption to throw even with the right password.
            byte[] bytes = Convert.FromBase64String(cipher);
            bytes[bytes.Length - 1] ^= 1;
            Assert.Throws<CryptographicException>(() => EncryptionHelperV2.Decrypt(Convert.ToBase64String(bytes), "pw1"));
        }

        [Fact]
        public void XmlSettings_persists_nested_setting()
        {
            // The GUID file name keeps this test away from settings that another run left behind.
            // The file sits in IOExtensions.GetSettingsFolder(), as the delete at the end shows.
            string name = "test_" + Guid.NewGuid().ToString("N") + ".xml";
            // This instance is dropped at once, so the second instance can only read "1" if
            // PutSetting saved it to the file.
            new XmlSettings(name).PutSetting("a/b", "1");

            var reread = new XmlSettings(name);
            Assert.Equal("1", reread.GetSetting("a/b", "x"));
            // The whole document is compared, so the path "a/b" must create nested <a><b> elements
            // under the root <settings> and add nothing else.
            Assert.Equal("<settings><a><b>1</b></a></settings>", reread.XmlDocument.OuterXml);
            // A missing setting returns the default and writes it.
            Assert.Equal("d", reread.GetSetting("c", "d"));
            // A fresh instance with another default still reads "d", so the earlier write reached
            // the file and not only the document in memory.
            Assert.Equal("d", new XmlSettings(name).GetSetting("c", "other"));
            File.Delete(Path.Combine(IOExtensions.GetSettingsFolder(), name));
        }

        [Fact]
        public void XmlSettings_keeps_defaults_and_held_nodes()
        {
            string name = "test_" + Guid.NewGuid().ToString("N") + ".xml";
            var settings = new XmlSettings(name);
            // A key missing at first keeps the default attribute it was given.
            Assert.Equal("d", settings.GetSettingDefaultAttribute("k", "d"));
            Assert.Equal("d", settings.GetSettingDefaultAttribute("k", "e"));
            // A default put on a node that PutSetting made keeps the value set there.
            settings.PutSetting("h", "user");
            settings.PutSettingDefaultAttribute("h", "design");
            Assert.Equal("user", settings.GetSetting("h", "x"));
            Assert.Equal("design", settings.GetSettingDefaultAttribute("h", "x"));
            // A node held from GetNode stays in the document when a sibling is created.
            XmlNode held = settings.GetNode("g/a");
            settings.PutSetting("g/b", "2");
            held.InnerText = "1";
            // Setting InnerText on the held node changes only the XmlDocument in memory. Save
            // writes it to the file before a fresh instance reads it back.
            settings.Save();
            Assert.Equal("1", new XmlSettings(name).GetSetting("g/a", "x"));
            File.Delete(Path.Combine(IOExtensions.GetSettingsFolder(), name));
        }

        /// <summary>
        /// Private static fields behind public properties. The test changes the values only through
        /// the properties and expects SerializeStatic to save and restore the fields.
        /// </summary>
        static class StaticSettings
        {
            private static int number = 7;
            private static string text = "abc";
            private static List<string> list = new List<string> { "x", "y" };

            public static int Number { get => number; set => number = value; }
            public static string Text { get => text; set => text = value; }
            public static List<string> List { get => list; set => list = value; }
        }

        [Fact]
        public void SerializeStatic_saves_and_loads_private_static_fields()
        {
            // Serialize returns true and stores the current values: 7, "abc" and the list
            // ["x","y"].
            string file = Path.Combine(TempFolder(), "static.xml");
            Assert.True(SerializeStatic.Serialize(typeof(StaticSettings), file));

            // All three fields change, and the list is replaced by an empty one, so the asserts
            // below pass only if Deserialize restores every field from the file.
            StaticSettings.Number = 0;
            StaticSettings.Text = "changed";
            StaticSettings.List = new List<string>();

            Assert.True(SerializeStatic.Deserialize(typeof(StaticSettings), file));
            Assert.Equal(7, StaticSettings.Number);
            Assert.Equal("abc", StaticSettings.Text);
            Assert.Equal(new[] { "x", "y" }, StaticSettings.List);
        }

        /// <summary>
        /// A static Dictionary field. The next test expects Serialize to return false for this type
        /// and uses that to force a failed save.
        /// </summary>
        static class DictionarySettings
        {
            private static Dictionary<string, int> map = new Dictionary<string, int> { { "a", 1 } };

            public static Dictionary<string, int> Map { get => map; set => map = value; }
        }

        [Fact]
        public void SerializeStatic_a_failed_save_keeps_the_saved_file()
        {
            string file = Path.Combine(TempFolder(), "static.xml");
            Assert.True(SerializeStatic.Serialize(typeof(StaticSettings), file));
            string saved = File.ReadAllText(file);

            // Serializing DictionarySettings to the same path returns false, and the earlier file
            // must keep exactly the text it had, neither emptied nor partly overwritten.
            Assert.False(SerializeStatic.Serialize(typeof(DictionarySettings), file));
            Assert.Equal(saved, File.ReadAllText(file));
        }

        [Fact]
        public void SafeFileWalk_lists_files_and_only_recently_modified_folders()
        {
            string root = TempFolder();
            Directory.CreateDirectory(Path.Combine(root, "old"));
            Directory.CreateDirectory(Path.Combine(root, "new", "sub"));
            File.WriteAllText(Path.Combine(root, "root.txt"), "");
            File.WriteAllText(Path.Combine(root, "old", "o.txt"), "");
            File.WriteAllText(Path.Combine(root, "new", "n.txt"), "");
            File.WriteAllText(Path.Combine(root, "new", "sub", "s.txt"), "");
            // The date is set after o.txt is written, because creating a file in a folder updates
            // the folder's last write time. Only "old" is dated before the 2010 cut-off used
            // below.
            Directory.SetLastWriteTime(Path.Combine(root, "old"), new DateTime(2000, 1, 1));

            var walk = new SafeFileWalk();
            // With AllDirectories, the walk finds all four files whatever the folder dates. Names
            // are sorted because the enumeration order is not fixed.
            var all = walk.EnumerateFiles(root, "*.txt", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(x => x);
            Assert.Equal(new[] { "n.txt", "o.txt", "root.txt", "s.txt" }, all);

            // The folder "old" dates from 2000, before the 2010 cut-off, so o.txt is left out. The
            // files in the root, in "new" and in "new/sub" keep today's dates and are listed.
            var recent = walk.EnumerateFilesInLastModifiedDirectories(root, "*.txt", new DateTime(2010, 1, 1))
                .Select(Path.GetFileName).OrderBy(x => x);
            Assert.Equal(new[] { "n.txt", "root.txt", "s.txt" }, recent);

            var errors = new List<Exception>();
            walk.ExceptionHandler += errors.Add;
            // A root that does not exist must not throw. The walk yields no files and passes
            // exactly one exception to ExceptionHandler. The handler was subscribed only here, and
            // the earlier walks were already enumerated by their asserts, so they add nothing to
            // errors.
            Assert.Empty(walk.EnumerateFilesInLastModifiedDirectories(Path.Combine(root, "missing"), "*", DateTime.MinValue));
            Assert.Single(errors);
        }

        [Fact]
        public void IOExtensions_sizes_and_merge()
        {
            // Sizes are shown with two decimals, so 1536 / 1024 = 1.5 gives "1.50 KB". A path that
            // does not exist gives "0.00 Byte".
            Assert.Equal("1.50 KB", IOExtensions.GetFileSize(1536));
            Assert.Equal("0.00 Byte", IOExtensions.GetFileSize(Path.Combine(TempFolder(), "none")));

            string folder = TempFolder();
            File.WriteAllBytes(Path.Combine(folder, "a.bin"), new byte[1000]);
            Directory.CreateDirectory(Path.Combine(folder, "s"));
            File.WriteAllBytes(Path.Combine(folder, "s", "b.bin"), new byte[24]);
            // By default the size includes subfolders: 1000 bytes in a.bin plus 24 in s/b.bin
            // makes 1024. With false, only the top folder's 1000 bytes count.
            Assert.Equal(1024, IOExtensions.GetFolderSize(new DirectoryInfo(folder)));
            Assert.Equal(1000, IOExtensions.GetFolderSize(new DirectoryInfo(folder), false));

            string output = Path.Combine(folder, "out.xml");
            string input = Path.Combine(folder, "in.xml");
            File.WriteAllLines(output, new[] { "<root>", "<!--here-->", "</root>" });
            File.WriteAllLines(input, new[] { "<start>", "<x/>", "<end>" });
            // The lines of input between "<start>" and "<end>", with the markers themselves
            // excluded, are inserted after the marker line in output, and the marker line stays.
            // The input file is then deleted.
            Assert.True(IOExtensions.MergeFiles(input, output, "<!--here-->", "<start>", "<end>").Success);
            Assert.Equal(new[] { "<root>", "<!--here-->", "<x/>", "</root>" }, File.ReadAllLines(output));
            Assert.False(File.Exists(input));
            // A second merge reports Success false because the first merge deleted in.xml.
            Assert.False(IOExtensions.MergeFiles(input, output, "<!--here-->", "<start>", "<end>").Success);
        }

        [Fact]
        public void IOExtensions_DirectoryExists_and_FileExists_find_what_exists()
        {
            string folder = TempFolder(), file = Path.Combine(folder, "a.txt");
            File.WriteAllText(file, "a");
            Assert.True(IOExtensions.DirectoryExists(folder));
            Assert.True(IOExtensions.FileExists(file));
            Assert.False(IOExtensions.DirectoryExists(Path.Combine(folder, "lipsa")));
            Assert.False(IOExtensions.FileExists(Path.Combine(folder, "lipsa.txt")));
        }

        /// <summary>
        /// Born is DateTime?, so the tests can check how a nullable property maps to a column and
        /// how null comes back.
        /// </summary>
        public class Person
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public DateTime? Born { get; set; }
        }

        [Fact]
        public void DataTableExtensions_round_trip_list_and_table()
        {
            var people = new List<Person> { new Person { Id = 1, Name = "Ana" }, new Person { Id = 2, Name = "Ion", Born = new DateTime(1990, 5, 1) } };
            // There is one column per property, in declaration order. DateTime? becomes a DateTime
            // column because a DataColumn cannot hold a Nullable type, and Ana's missing Born is
            // stored as DBNull.
            DataTable table = people.CopyToDataTable();
            Assert.Equal(new[] { "Id", "Name", "Born" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(DateTime), table.Columns["Born"].DataType);
            Assert.Equal(DBNull.Value, table.Rows[0]["Born"]);

            // Columns map back to properties by name. DBNull turns into a null Born, and Ion's
            // date survives the round trip.
            List<Person> back = table.ToList<Person>();
            Assert.Equal("Ion", back[1].Name);
            Assert.Equal(new DateTime(1990, 5, 1), back[1].Born);
            Assert.Null(back[0].Born);

            Assert.Equal(new[] { 1, 2 }, table.ToListEx<Person>().Select(p => p.Id));
            // The check runs against values already in the column: "Maria" is absent, so it is
            // unique, while "Ana" is in row 0, so it is not.
            Assert.True(table.IsUniqueLocal("Name", "Maria", false));
            Assert.False(table.IsUniqueLocal("Name", "Ana", false));
        }

        public class Order
        {
            public int Id { get; set; }
            public DayOfWeek? Day { get; set; }
        }

        [Fact]
        public void DataTableExtensions_reads_an_integer_column_into_a_nullable_enum()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Day", typeof(int));
            // The int 3 read as a DayOfWeek is Wednesday (Sunday is 0). The DBNull in the second
            // row must become a null Day.
            table.Rows.Add(1, 3);
            table.Rows.Add(2, DBNull.Value);

            List<Order> orders = table.ToList<Order>();
            Assert.Equal(DayOfWeek.Wednesday, orders[0].Day);
            Assert.Null(orders[1].Day);
        }

        [Fact]
        public void ColorEx_readable_colour_reaches_contrast()
        {
            // Three close channels ask for a contrast above 3:1 (WCAG relative luminance).
            Func<Color, double> lum = c => new[] { c.R, c.G, c.B }.Select(v => v / 255.0)
                .Select(v => v <= 0.03928 ? v / 12.92 : Math.Pow((v + 0.055) / 1.055, 2.4)).Zip(new[] { 0.2126, 0.7152, 0.0722 }, (v, w) => v * w).Sum();
            // The two greys differ by only 10 per channel. Grey 40 has a luminance of about 0.021,
            // so a ratio above 3 needs the returned colour's luminance above 3 × 0.071 − 0.05 ≈
            // 0.164. The returned colour is the numerator, so a darker colour would fail the
            // check.
            Color text = ColorEx.GetReadableColor(Color.FromArgb(40, 40, 40), Color.FromArgb(50, 50, 50));
            Assert.True((lum(text) + 0.05) / (lum(Color.FromArgb(40, 40, 40)) + 0.05) > 3.0, text.ToString());
            // Grey 100 is expected to become exactly 177 on every channel, with alpha 255.
            Assert.Equal(Color.FromArgb(255, 177, 177, 177), ColorEx.GetLighterColor(Color.FromArgb(100, 100, 100)));
            Assert.Equal(4, ColorEx.GetSimilarities(Color.Red, Color.Red));
        }

        [Fact]
        public void FontExtensions_compare_and_round_trip()
        {
            // Fonts are disposed through using. The first two fonts share family, size 9.5 and
            // Bold.
            using (var font = new System.Drawing.Font(FontFamily.GenericSansSerif, 9.5f, FontStyle.Bold))
            using (var same = new System.Drawing.Font(FontFamily.GenericSansSerif, 9.5f, FontStyle.Bold))
            using (var other = new System.Drawing.Font(FontFamily.GenericSansSerif, 9.5f))
            {
                Assert.True(font.FontEquals(same));
                // "other" differs only in style (Regular against Bold), so FontEquals must compare
                // styles. Passing null must give false rather than throw.
                Assert.False(font.FontEquals(other));
                Assert.False(font.FontEquals(null));
                // The font goes to a string and back, and the rebuilt font must still equal the
                // original.
                var back = FontExtensions.FontConverter.FromString(FontExtensions.FontConverter.ToString(font));
                Assert.True(font.FontEquals(back));
            }
        }

        [Fact]
        public void JsonObject_builds_flat_json()
        {
            var json = new JsonObject();
            Assert.True(json.Add("a", "1"));
            Assert.True(json.Add("b", "2"));
            // Adding an existing key replaces its value (a becomes "3") and still returns true. An
            // empty key is refused with false.
            Assert.True(json.Add("a", "3"));
            Assert.False(json.Add("", "x"));
            Assert.True(json.Remove("b"));
            Assert.Equal("{\"a\":\"3\"}", json.GetJson());
        }

        [Fact]
        public void JsonObject_escapes_backslashes_and_quotes()
        {
            var json = new JsonObject();
            // A Windows path plus quotes in both key and value. Parsing the output with
            // Newtonsoft's JObject checks that the JSON is valid and that every text reads back
            // unchanged.
            json.Add("cale", @"C:\Date\firma");
            json.Add("nume \"x\"", "Firma \"Test\" SRL");
            var parsed = Newtonsoft.Json.Linq.JObject.Parse(json.GetJson());
            Assert.Equal(@"C:\Date\firma", (string)parsed["cale"]);
            Assert.Equal("Firma \"Test\" SRL", (string)parsed["nume \"x\""]);
        }

        [Fact]
        public void Debugger_parameters_table_lists_firebird_parameters()
        {
            // The command is built without a connection, so this test needs no Firebird server.
            var command = new FbCommand("select 1 from rdb$database where 1 = @a and 'x' = @b");
            command.Parameters.Add("@a", FbDbType.Integer).Value = 5;
            command.Parameters.Add("@b", FbDbType.VarChar, 20).Value = "x";
            DataTable table = CustomDebuggerVisualizers.GetParametersDataTable(command.Parameters);
            Assert.Equal(2, table.Rows.Count);
            // Each parameter gets one row, in order. The second row reads as name, FbDbType, size,
            // direction (Input, the default) and value.
            Assert.Equal("@b|VarChar|20|Input|x", string.Join("|", table.Rows[1].ItemArray));
        }
    }
}
