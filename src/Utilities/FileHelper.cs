/*
 * Returns a path that names no existing file, appending or incrementing a numeric underscore
 * suffix until the name is free.
 */
using System.IO;

namespace AutoMate.Plugins.Utilities;

public class FileHelper
{
    /// <summary>
    /// A name that does not exist yet comes back unchanged.
    /// </summary>
    public static string GetUniqueFileName(string fName)
    {
        if (File.Exists(fName))
        {
            var bContinue = false;
            while (!bContinue)
            {
                var fName_woext = Path.GetFileNameWithoutExtension(fName);
                var iLast_ = fName_woext.LastIndexOf("_");
                // A leading underscore at index 0 is not treated as a suffix, so "_5.txt" becomes
                // "_5_1.txt".
                if (iLast_ > 0)
                {
                    var sAfterLast_ = fName_woext.Substring(iLast_ + 1, fName_woext.Length - iLast_ - 1);
                    var iNo = 0;
                    // A numeric suffix is bumped, so report_2.txt tries report_3.txt; a
                    // non-numeric one like report_a becomes report_a_1.
                    if (int.TryParse(sAfterLast_, out iNo))
                    {
                        iNo += 1;
                        fName = Path.Combine(Path.GetDirectoryName(fName), $"{fName_woext.Substring(0, iLast_)}_{iNo}{Path.GetExtension(fName)}");
                        if (File.Exists(fName) == false) bContinue = true;
                    }
                    else
                    {
                        fName = Path.Combine(Path.GetDirectoryName(fName), $"{fName_woext}_1{Path.GetExtension(fName)}");
                        if (File.Exists(fName) == false) bContinue = true;
                    }
                }
                else
                {
                    fName = Path.Combine(Path.GetDirectoryName(fName), $"{fName_woext}_1{Path.GetExtension(fName)}");
                    if (File.Exists(fName) == false) bContinue = true;
                }
            }
        }

        return fName;
    }
}
