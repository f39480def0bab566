// Stand-in for Microsoft.Xna.Framework.Storage, the console's hard drive or memory unit. A
// container is a real folder under one root, named by the title and made when it is opened.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        private static string rootFolder = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SavedGames");

        /// <summary>
        /// Where the containers are kept; a test may point it at a temporary folder.
        /// </summary>
        internal static string RootFolder
        {
            get { return rootFolder; }
            set { rootFolder = value; }
        }

        public bool IsConnected
        {
            get { return true; }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            string path = System.IO.Path.Combine(rootFolder, titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    public class StorageContainer : IDisposable
    {
        private string path;

        internal StorageContainer(string p)
        {
            path = p;
        }

        public string Path
        {
            get { return path; }
        }

        public void Dispose()
        {
        }
    }
}
