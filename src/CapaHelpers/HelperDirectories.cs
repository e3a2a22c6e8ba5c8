/*
 * Lists the direct subfolders of a root folder whose names are exactly eight characters long and
 * contain at least one digit, such as 00000042.
 */
using Lego.CapaEntidades;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Lego.CapaHelpers
{
    class HelperDirectories
    {
        public static DirectoryInfo[] GetDirectories(String rootDirectory)
        {
            Regex containsNumber = new Regex("[0-9]");
            return Directory.GetDirectories(rootDirectory)
                .Select(directory => new DirectoryInfo(directory))
                .Where(directory => containsNumber.IsMatch(directory.Name))
                .Where(directory => directory.Name.Length == 8)
                .ToArray();
        }
    }
}
