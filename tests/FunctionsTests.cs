/*
 * Unit tests for the helper methods on Functions and the extension methods they back, covering
 * null checks, boolean parsing, error text, logging, string and XML helpers, hashing and encoding,
 * fiscal codes, text alignment and the reflection-based deep copy. Each test calls a helper
 * directly and shares no state with the others. The log test is the only one that touches the file
 * system: it writes to a uniquely named temp file and deletes it afterwards. The nested Node, Look
 * and LookEx types serve only as input for the copy tests, and each member is there to exercise
 * one copy rule.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using ControlLibrary2015.Common.DeepClone;
using Xunit;

namespace ControlLibrary2015.Tests
{
    public class FunctionsTests
    {
        // --- null, empty and boolean tests ---

        [Fact]
        public void Null_and_empty_tests()
        {
            // The object overload counts both null and DBNull.Value as empty.
            Assert.True(Functions.IsNullOrEmpty(null));
            Assert.True(Functions.IsNullOrEmpty(DBNull.Value));
            Assert.True("".IsNullOrEmpty());
            // A single space is not empty for IsNullOrEmpty, but it is for IsNullOrEmptyEx, so
            // only the Ex form treats whitespace as empty.
            Assert.False(" ".IsNullOrEmpty());
            Assert.True(" ".IsNullOrEmptyEx());
            // IsNullOrDBNull is narrower than IsNullOrEmpty: an empty string is neither null nor
            // DBNull, so it returns false.
            Assert.False(Functions.IsNullOrDBNull(""));
            Assert.True(Functions.IsNullOrDBNull(DBNull.Value));
        }

        /// <summary>
        /// The " TRUE " case shows that text is trimmed and compared without regard to case. "0",
        /// any other word and null all give false, and the integer 1 gives true.
        /// </summary>
        [Theory]
        [InlineData(true, true)]
        [InlineData(1, true)]
        [InlineData(" TRUE ", true)]
        [InlineData("0", false)]
        [InlineData("da", false)]
        [InlineData(null, false)]
        public void ParseBoolObject(object value, bool expected)
        {
            Assert.Equal(expected, Functions.ParseBoolObject(value));
        }

        // --- errors and logging ---

        [Fact]
        public void GetFullErrorMessage_lists_inner_messages_once_without_stack()
        {
            // The chain runs from "sus" to "jos" and back to "sus". A repeated message appears
            // only once, so two lines are expected rather than three.
            Exception ex = new InvalidOperationException("sus", new Exception("jos", new Exception("sus")));
            Assert.Equal("sus" + Environment.NewLine + "jos", ex.GetFullErrorMessage());
            // Passing true prefixes the exception's short type name and a colon, and still leaves
            // out the stack trace.
            Assert.Equal("InvalidOperationException: sus", Functions.GetFullErrorMessage(new InvalidOperationException("sus"), true));
            // For an AggregateException each inner message ends up on its own line. The order is
            // not asserted, so the split lines are checked with Contains.
            string aggregate = Functions.GetFullErrorMessage(new AggregateException(new Exception("a"), new Exception("b")));
            Assert.Contains("a", aggregate.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            Assert.Contains("b", aggregate.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            // A null exception yields an empty string rather than an exception.
            Assert.Equal("", Functions.GetFullErrorMessage(null));
        }

        [Fact]
        public async Task AddToLogAsync_appends_and_never_faults()
        {
            // The name is unique for each run, so earlier or parallel runs never share the file.
            string file = Path.Combine(Path.GetTempPath(), "cl2015_" + Guid.NewGuid().ToString("N") + ".log");
            // Two appends start together on the same file, and both must land: two lines are
            // expected, so neither write may be lost.
            await Task.WhenAll(Functions.AddToLogAsync(file, "unu"), Functions.AddToLogAsync(file, "doi"));
            Assert.Equal(2, File.ReadAllLines(file).Length);
            File.Delete(file);

            // A null character makes the path invalid, yet the awaited task must complete without
            // throwing.
            await Functions.AddToLogAsync("bad\0name.log", "x");
        }

        // --- strings, XML and hashing ---

        [Theory]
        [InlineData("Win32_LogicalDisk.DeviceID=\"C:\"", "DeviceID=\"", "\"", "C:")]
        [InlineData("unsupported on-disk structure, we support 12.0", " support", "\n", " 12.0")]
        [InlineData("fara delimitator", "[", "]", "")]
        public void GetStringBetween(string text, string start, string end, string expected)
        {
            // When the end marker is missing, the rest of the text after the start marker is
            // returned, keeping the leading space in " 12.0". When the start marker is missing,
            // the result is "".
            Assert.Equal(expected, Functions.GetStringBetween(text, start, end));
        }

        /// <summary>
        /// A space in the address, a missing at-sign or empty text each make the address invalid.
        /// </summary>
        [Theory]
        [InlineData("ion.popescu@exemplu.ro", true)]
        [InlineData("ion popescu@exemplu.ro", false)]
        [InlineData("fara-arond", false)]
        [InlineData("", false)]
        public void IsEMailValid(string email, bool expected)
        {
            Assert.Equal(expected, email.IsEMailValid());
        }

        [Fact]
        public void ReplaceDiacritics_removes_romanian_marks()
        {
            // Both the comma-below and the cedilla forms of s and t, in upper and lower case, map
            // to plain ASCII letters.
            Assert.Equal("aaissttAAISSTT", "ăâîșşțţĂÂÎȘŞȚŢ".ReplaceDiacritics());
            Assert.Equal("", Functions.ReplaceDiacritics(null));
        }

        [Fact]
        public void CompuneFiltru_and_AddUniqueItem()
        {
            // An empty existing filter returns the new condition unchanged. Otherwise both sides
            // are wrapped in parentheses and joined by the operator.
            Assert.Equal("A=1", Functions.CompuneFiltru("", "A=1", "AND"));
            Assert.Equal("(A=1) AND (B=2)", Functions.CompuneFiltru("A=1", "B=2", "AND"));
            List<string> list = new List<string>();
            // An exact repeat is skipped, but the lower-case copy is added, so the comparison is
            // case-sensitive and the list ends with two items.
            Functions.AddUniqueItem(list, "DROP INDEX X");
            Functions.AddUniqueItem(list, "DROP INDEX X");
            Functions.AddUniqueItem(list, "drop index x");
            Assert.Equal(2, list.Count);
        }

        [Fact]
        public void MD5_is_hex_of_utf8_bytes()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Functions.MD5("abc"));
        }

        [Fact]
        public void EncodeString_DecodeString_round_trip_and_bad_input()
        {
            // Decoding with the wrong key, non-Base64 text or null gives "" instead of throwing.
            // Encoding null gives "" as well.
            string encoded = Functions.EncodeString("token", "secret");
            Assert.Equal("token", Functions.DecodeString(encoded, "secret"));
            Assert.Equal("", Functions.DecodeString(encoded, "alt secret"));
            Assert.Equal("", Functions.DecodeString("nu e base64!", "secret"));
            Assert.Equal("", Functions.DecodeString(null, "secret"));
            Assert.Equal("", Functions.EncodeString(null, "secret"));
        }

        [Fact]
        public void Xml_namespace_manager_and_child_node()
        {
            XmlDocument doc = new XmlDocument();
            // The cbc prefix is declared on the nested element, not on the root, yet the query
            // resolves it, so the manager also picks up declarations below the root.
            doc.LoadXml("<invoice xmlns=\"urn:i\" xmlns:cac=\"urn:a\"><cac:party xmlns:cbc=\"urn:b\"><cbc:id>RO18547290</cbc:id></cac:party></invoice>");
            Assert.Equal("RO18547290", doc.SelectSingleNode("//cac:party//cbc:id", Functions.GetXmlNamespaceManager(doc)).InnerText);

            XmlElement node = doc.CreateElement("Certificate");
            // A null value followed by a real one leaves a single Pin child that holds the value.
            Functions.SetChildNodeValue(node, "Pin", null);
            Functions.SetChildNodeValue(node, "Pin", "1234");
            Assert.Equal("<Certificate><Pin>1234</Pin></Certificate>", node.OuterXml);
        }

        [Theory]
        [InlineData(2024, 2, 29)]
        public void LastDayOfMonth(int year, int month, int expected)
        {
            // Day 10 is an arbitrary day within the month. A leap-year February must give 29.
            Assert.Equal(expected, Functions.LastDayOfMonth(new DateTime(year, month, 10)));
        }

        // --- fiscal codes ---

        [Theory]
        [InlineData("18547290", true)]
        [InlineData("RO 14399840", true)]
        [InlineData("18547291", false)]
        [InlineData("1", false)]
        [InlineData("", false)]
        public void IsCFValid(string cf, bool expected)
        {
            // A prefix of "RO" followed by a space is accepted. A code that differs from a valid
            // one only in its last digit is rejected, as are a single digit and empty text.
            Assert.Equal(expected, Functions.IsCFValid(cf));
        }

        [Theory]
        [InlineData(" RO 18547290 ", "18547290")]
        [InlineData("18547290", "18547290")]
        [InlineData(null, null)]
        public void GetCFWithoutRO(string cf, string expected)
        {
            // Surrounding spaces and the RO prefix are removed, and null is passed through as
            // null.
            Assert.Equal(expected, Functions.GetCFWithoutRO(cf));
        }

        [Theory]
        [InlineData("SC EXEMPLU SRL", "EXEMPLU")]
        [InlineData("s.c. Exemplu Impex s.r.l.", "Exemplu Impex")]
        [InlineData("SCORPION SA", "SCORPION SA")]
        public void GetDenumireFirmaWithoutSC_AND_SRL(string name, string expected)
        {
            // The test trims the result, so spaces left behind do not matter. The dotted
            // lower-case forms are removed too, while a name that merely starts with the letters
            // SC, or ends in SA, is kept whole.
            Assert.Equal(expected, Functions.GetDenumireFirmaWithoutSC_AND_SRL(name).Trim());
        }

        // --- drawing ---

        [Fact]
        public void GetStringFormatAlignment_maps_both_parts_of_the_alignment()
        {
            // BottomRight maps to Far on both axes. NotSet falls back to Near horizontally and
            // Center vertically.
            StringFormat sf = Functions.GetStringFormatAlignment(ContentAlignment.BottomRight);
            Assert.Equal(StringAlignment.Far, sf.Alignment);
            Assert.Equal(StringAlignment.Far, sf.LineAlignment);
            sf = Functions.GetStringFormatAlignment(DataGridViewContentAlignment.NotSet);
            Assert.Equal(StringAlignment.Near, sf.Alignment);
            Assert.Equal(StringAlignment.Center, sf.LineAlignment);
            // Each call returns a new StringFormat, so a caller may change or dispose it without
            // affecting other callers.
            Assert.NotSame(sf, Functions.GetStringFormatAlignment(DataGridViewContentAlignment.NotSet));
        }

        // --- deep copy (CLONE-1) ---

        class Node
        {
            /// <summary>
            /// Two nodes that point at each other form a cycle, which the copy must reproduce
            /// without looping forever.
            /// </summary>
            public Node Next;
            public string Name;
        }

        class Look
        {
            /// <summary>
            /// The field is private to the base type, so the copy must also reach fields declared
            /// on base classes, not just those of LookEx.
            /// </summary>
            private Node _first;
            public Node First { get { return _first; } set { _first = value; } }
        }

        class LookEx : Look
        {
            /// <summary>
            /// The IgnoreClone member is expected to keep its default in the copy, and the
            /// ShallowClone member to keep the same reference.
            /// </summary>
            [IgnoreClone] internal bool UsedForDefaultValues { get; set; }
            [ShallowClone] public Node Shared;
            public Color Color;
            /// <summary>
            /// The two-dimensional array checks that multi-dimensional arrays are copied element by
            /// element through the same identity map.
            /// </summary>
            public object[,] Grid = new object[2, 2];
            /// <summary>
            /// The Bitmap is expected to be shared by reference, not duplicated.
            /// </summary>
            public Bitmap Image = new Bitmap(1, 1);
            public event EventHandler Changed;
            /// <summary>
            /// Changed cannot be read from outside the class, so HasHandler lets the test see
            /// whether the copy kept any subscriber.
            /// </summary>
            public bool HasHandler { get { return Changed != null; } }
        }

        [Fact]
        public void Copy_honours_IgnoreClone_ShallowClone_and_cycles()
        {
            // The original builds the graph a to b to a, and the grid cell refers to a as well.
            Node a = new Node { Name = "a" };
            a.Next = new Node { Name = "b", Next = a };
            LookEx original = new LookEx { First = a, Shared = new Node(), Color = Color.Red, UsedForDefaultValues = true };
            original.Grid[1, 1] = a;
            original.Changed += (s, e) => { };

            LookEx copy = original.Copy();

            Assert.False(copy.UsedForDefaultValues);
            Assert.Same(original.Shared, copy.Shared);
            Assert.NotSame(a, copy.First);
            Assert.Equal("b", copy.First.Next.Name);
            // Following Next twice comes back to the copied a, so the cycle is rebuilt among the
            // copies.
            Assert.Same(copy.First, copy.First.Next.Next);
            // The grid cell points to the same copy as First, so each original object is copied
            // only once.
            Assert.Same(copy.First, copy.Grid[1, 1]);
            Assert.Same(original.Image, copy.Image);
            // Event subscribers are not carried over to the copy.
            Assert.False(copy.HasHandler);
            // Copying a struct gives an equal value.
            Assert.Equal(Color.Red, Functions.Copy<Color>(copy.Color));
        }

        [Fact]
        public void CloneFields_of_a_framework_object_is_an_independent_clone()
        {
            DataGridViewCellStyle source = new DataGridViewCellStyle { BackColor = Color.Yellow };
            // CloneFields writes into the target it is given and returns it. Changing the copy
            // afterwards must not reach the source.
            DataGridViewCellStyle copy = (DataGridViewCellStyle)Functions.CloneFields(source, new DataGridViewCellStyle());
            copy.BackColor = Color.Blue;
            Assert.Equal(Color.Yellow, source.BackColor);
        }
    }
}
