using System;
using System.IO;

namespace TALDETOR.Tests
{
    // Every part reads ./sdata and ./Sounds from the current directory, as the client does beside its exe.
    public static class TestData
    {
        private static string folder;

        public static string Enter()
        {
            if (folder == null)
            {
                folder = Path.Combine(Path.GetTempPath(), "taldetor-tests-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                Environment.CurrentDirectory = folder;
            }
            return folder;
        }
    }
}
