/*
 * Tests the SDK helpers one at a time: enum mapping between values, markup parameters and labels;
 * a data set of named columns and rows; unique file names on disk; a timed retry loop; recognising
 * encrypted text; and change notification on a combo box item. The file test works in a temporary
 * folder of its own and deletes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AutoMate.Plugins.Types;
using AutoMate.Plugins.Utilities;
using Xunit;

namespace AutoMate.Plugins.Tests
{
    // The helpers that the SDK gives plugins.
    public class UtilityTests
    {
        [Fact]
        public void EnumMarkupMapsFileAttributeStates()
        {
            // The parameter form is lower case and the label is title case. Parsing ignores case,
            // an unknown parameter falls back to DoesntMatter, and ordinal 1 is On. The declared
            // order, which ExtractAsDictionary keeps, is therefore DoesntMatter, On, Off. Passing
            // a value narrows the dictionary to that one value.
            Assert.Equal("on", FileAttributeState.On.GetParameter());
            Assert.Equal("Off", FileAttributeState.Off.GetLabel());
            Assert.Equal(FileAttributeState.Off, EnumExtensions.GetFromParameter<FileAttributeState>("OFF"));
            Assert.Equal(FileAttributeState.DoesntMatter, EnumExtensions.GetFromParameter<FileAttributeState>("nope"));
            Assert.Equal(FileAttributeState.On, EnumExtensions.GetFromOrdinal<FileAttributeState>(1));
            Assert.Equal(new[] { "Doesn't matter", "On", "Off" },
                EnumExtensions.ExtractAsDictionary(typeof(FileAttributeState)).Values.Cast<string>());
            Assert.Equal(new[] { "Off" },
                EnumExtensions.ExtractAsDictionary(typeof(FileAttributeState), FileAttributeState.Off).Values.Cast<string>());
        }

        [Fact]
        public void DataSetHoldsRowsUnderNamedColumns()
        {
            // Columns come from the model type. AddRow drops cells beyond the column count, and a
            // column added later pads existing rows with null.
            var ds = new DataSet(typeof(TwoColumnDataGridModel));
            Assert.Equal(new[] { "Column1", "Column2" }, ds.Columns.Select(c => c.Header));
            ds.AddRow("a", "b", "dropped");
            ds.Columns.Add("Extra");
            Assert.Equal(new object[] { "a", "b", null }, ds.Rows.Single().Cells);

            // Column names clash without regard to case, and the message shows the existing
            // column's casing. A row whose cell count differs from the set's column count is
            // refused.
            var duplicate = Assert.Throws<ApplicationException>(() => ds.Columns.Add("column1"));
            Assert.Equal("The data set already has a column named 'Column1'.", duplicate.Message);
            var mismatch = Assert.Throws<ApplicationException>(() => ds.Rows.Add(new DataSet("Other").CreateRow("x")));
            Assert.Equal("The row does not have as many cells as the data set has columns.", mismatch.Message);
        }

        [Fact]
        public void GetsAFileNameThatIsNotTakenYet()
        {
            // A new folder under the temp path keeps this test clear of files left by other runs.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                string report = Path.Combine(dir, "report.txt");
                // A free name comes back unchanged. Once it is taken, the helper appends _1, _2
                // and so on before the extension and returns the first name not on disk. Here that
                // is report_2, because report_1 exists. An underscore already in the base name is
                // kept.
                Assert.Equal(report, FileHelper.GetUniqueFileName(report));
                File.WriteAllText(report, "");
                File.WriteAllText(Path.Combine(dir, "report_1.txt"), "");
                File.WriteAllText(Path.Combine(dir, "my_notes.txt"), "");
                Assert.Equal(Path.Combine(dir, "report_2.txt"), FileHelper.GetUniqueFileName(report));
                Assert.Equal(Path.Combine(dir, "my_notes_1.txt"), FileHelper.GetUniqueFileName(Path.Combine(dir, "my_notes.txt")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RepeatsUntilAValueOrTheTimeout()
        {
            var repeater = new TimeConstrainedRepeater(TimeSpan.FromMilliseconds(1), TimeSpan.FromMilliseconds(50));
            int calls = 0;
            // The function returns 0 on its first two calls and 3 on the third. DoWhile keeps
            // repeating while it gets 0 and returns 3 before the timeout.
            Assert.Equal(3, repeater.DoWhile(() => ++calls < 3 ? 0 : 3));
            Assert.False(repeater.TimeoutExceeded);

            // With -1 given as the second argument, a function that always returns -1 keeps the
            // loop going until the timeout. DoWhile then returns -1 and sets TimeoutExceeded.
            Assert.Equal(-1, repeater.DoWhile(() => -1, -1));
            Assert.True(repeater.TimeoutExceeded);
        }

        [Fact]
        public void RecognisesEncryptedText()
        {
            // Surrounding white space is ignored. The text needs the am2 prefix, the ame suffix
            // and valid base64 between them.
            Assert.True(ActivityInfo.IsEncrypted(" am2c2VjcmV0ame ", null));
            Assert.False(ActivityInfo.IsEncrypted("am2not base64!ame", null));
            Assert.False(ActivityInfo.IsEncrypted("am2c2VjcmV0", null));
            Assert.False(ActivityInfo.IsEncrypted("secret", null));
        }

        [Fact]
        public void MultiSelectItemsNotifyTheirChanges()
        {
            // Each setter raises PropertyChanged with its own property name, in the order the
            // properties are set.
            var item = new MultiSelectComboBoxItem();
            var changed = new List<string>();
            item.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            item.DisplayName = "a";
            item.IsSelected = true;
            item.ItemValue = 1;
            Assert.Equal(new[] { "DisplayName", "IsSelected", "ItemValue" }, changed);
        }
    }
}
