/*
 * Stores and retrieves objects as XML files in the per-user, per-assembly isolated store. SaveData
 * serializes an object under a file name, GetData reads it back as the requested type, and
 * DeleteData removes it. Each call opens its own store handle, so no state is held between calls.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml;
using System.Xml.Serialization;

namespace ForumsBrowser.SiteAccess
{
    static class Persister
    {
        public static void DeleteData(string filename)
        {
            var storage = IsolatedStorageFile.GetUserStoreForAssembly();

            storage.DeleteFile(filename);
        }

        /// <summary>
        /// Returns null when no file matches the name, or when the content cannot be deserialized
        /// as T, because every exception from deserialization is swallowed.
        /// </summary>
        public static T GetData<T>(string filename)
            where T:class
        {
            T data = null;

            var storage = IsolatedStorageFile.GetUserStoreForAssembly();
            if (storage.GetFileNames(filename).Length > 0)
            {
                var fileStream = new IsolatedStorageFileStream(
                    filename, FileMode.OpenOrCreate, FileAccess.ReadWrite, storage);

                var serializer = new XmlSerializer(typeof(T));
                try
                {
                    data = serializer.Deserialize(
                        XmlReader.Create(fileStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })
                    ) as T;
                }
                catch
                { }
                finally
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }
            storage.Close();

            return data;
        }

        /// <summary>
        /// Overwrites any existing file with the same name. A null data argument leaves an empty
        /// file, which GetData later reads back as null.
        /// </summary>
        public static void SaveData(object data, string filename)
        {
            var storage = IsolatedStorageFile.GetUserStoreForAssembly();
            var fileStream = new IsolatedStorageFileStream(
            filename, FileMode.Create, FileAccess.ReadWrite, storage);

            var streamWriter = new StreamWriter(fileStream);

            if (data != null)
            {
                var serializer = new XmlSerializer(data.GetType());
                serializer.Serialize(
                    fileStream,
                    data
                );
            }

            streamWriter.Close();
            fileStream.Close();
            storage.Close();
        }
    }
}
