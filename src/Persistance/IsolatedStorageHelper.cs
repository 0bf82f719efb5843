using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Threading;
using System.Net;
using Microsoft.Phone.Net.NetworkInformation;

namespace ELREBEX.Framework.Persistance
{
    public class IsolatedStorageHelper
    {
        public static BitmapImage GetCacheImage(Uri url)
        {
            return GetCacheImage(url.OriginalString);
        }

        public static BitmapImage GetCacheImage(string url)
        {
            // This mapping must match the one in CacheImage, or a downloaded file would never be
            // found again.
            string cachedFileName = url.Replace("http://", "cache/").Replace("https://", "cache/");
            // The image is returned right away even when it is empty. On a cache miss it is filled
            // later, on the UI thread, once the download is saved. With no cache and no network it
            // stays empty.
            BitmapImage oImage = new BitmapImage();

            using (IsolatedStorageFile iStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (iStore.FileExists(cachedFileName))
                {
                    // A cached copy is used without any network check, so a stored image works
                    // offline. The file is closed once the image has read it.
                    using (Stream stream = StreamFileFromStorage(cachedFileName))
                    {
                        oImage.SetSource(stream);
                    }
                }
                else if (NetworkInterface.NetworkInterfaceType != NetworkInterfaceType.None)
                {
                    CacheImageAsync(url, oImage);
                }
            }

            return oImage;
        }

        public static void CacheImageAsync(string url, BitmapImage image)
        {
            // The URL and the image to fill are packed into one pair, because
            // ParameterizedThreadStart passes a single object.
            KeyValuePair<string, BitmapImage> structure = new KeyValuePair<string, BitmapImage>(url, image);
            Thread thread = new Thread(new ParameterizedThreadStart(CacheImage));
            thread.Start(structure);
        }

        private static void CacheImage(object input)
        {
            KeyValuePair<string, BitmapImage> structure = (KeyValuePair<string, BitmapImage>)input;
            string imageFileUrl = structure.Key;
            string cacheFile = structure.Key.Replace("http://", "cache/").Replace("https://", "cache/");
            BitmapImage targetImage = structure.Value;
            // The event lets this thread block until OpenReadCompleted has saved the file. The
            // cache path travels with it as the request's user state.
            AutoResetEvent resetEvent = new AutoResetEvent(false);
            KeyValuePair<string, AutoResetEvent> cacheArgs = new KeyValuePair<string, AutoResetEvent>(cacheFile, resetEvent);
            WebClient webClient = new WebClient();
            webClient.OpenReadCompleted += new OpenReadCompletedEventHandler(OpenReadCompleted);
            webClient.OpenReadAsync(new Uri(imageFileUrl), cacheArgs);
            // The wait gives up after 5000 ms. If the download fails, the handler returns without
            // setting the event, so the full timeout elapses. The file check below then decides
            // whether anything is shown.
            resetEvent.WaitOne(5000);

            // Assign the target image
            using (IsolatedStorageFile iStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (iStore.FileExists(cacheFile))
                {
                    // SetSource must run on the UI thread, so it is marshalled through the
                    // dispatcher; the file is closed once the image has read it.
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        using (Stream stream = StreamFileFromStorage(cacheFile))
                        {
                            targetImage.SetSource(stream);
                        }
                    });
                }
            }
        }

        private static void OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            if (e.Error != null)
                return;

            // The user state is the pair built in CacheImage: the cache path and the event to
            // signal after the file is written.
            KeyValuePair<string, AutoResetEvent> userArgs = (KeyValuePair<string, AutoResetEvent>)e.UserState;
            SaveFile(userArgs.Key, e.Result);
            userArgs.Value.Set();
        }

        public static FileStream CreateNewFileStream(string fileName)
        {
            using (IsolatedStorageFile iStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                return iStore.CreateFile(fileName);
            }
        }

        public static void Rename(string fileOldName, string fileNewName)
        {
            // The old file's stream is disposed when this block ends, before the old file is
            // deleted.
            using (var fileStream = StreamFileFromStorage(fileOldName))
            {
                SaveFile(fileNewName, fileStream);
            }

            DeleteFile(fileOldName);
        }

        public static Stream StreamFileFromStorage(string filename)
        {
            using (IsolatedStorageFile iStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                return iStore.OpenFile(filename, FileMode.Open, FileAccess.Read);
            }
        }

        public static byte[] ReadBytesFromStorage(string fileName)
        {
            using (Stream stream = StreamFileFromStorage(fileName))
            {
                // The number is only the starting buffer size; ReadFully grows the buffer when the
                // file is larger.
                return ReadFully(stream, 156672);
            }
        }

        public static bool FileExists(string filename)
        {
            using (IsolatedStorageFile iStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                return iStore.FileExists(filename);
            }
        }

        /// <summary>
        /// Delete a single, specific file from isolated storage.
        /// </summary>
        /// <param name="filename">The file to delete</param>
        public static void DeleteFile(string filename)
        {
            using (IsolatedStorageFile iStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                iStore.DeleteFile(filename);
            }
        }

        public static string ReadStringFromFile(string filename)
        {
            Stream stream = StreamFileFromStorage(filename);

            // Disposing the reader also closes the stream it wraps.
            using (StreamReader sr = new StreamReader(stream))
            {
                return sr.ReadToEnd();
            }
        }

        public static void CreateDirectoryStructure(string fileName)
        {
            string path = string.Empty;
            char[] delimiter = { '/' };
            string[] splitted = fileName.Split(delimiter);

            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // The last segment is the file name, so only the segments before it become
                // directories. For "cache/host/a/b.png", the directories cache, host and a are
                // created in turn, each under the previous one.
                for (int i = 0; i < splitted.Length - 1; i++)
                {
                    path = Path.Combine(path, splitted[i]);
                    if (!isoStore.DirectoryExists(path))
                    {
                        isoStore.CreateDirectory(path);
                    }
                }
            }
        }

        /// <summary>
        /// Takes ownership of the stream and disposes it. A non-seekable stream gets length 0 here,
        /// which ReadFully turns into a 32K starting buffer. Returns the number of bytes written.
        /// </summary>
        public static int SaveFile(string fileName, Stream stream)
        {
            int dataSize = 0;
            byte[] data = null;

            using (stream)
            {
                // Read the entire stream into a byte array
                data = ReadFully(stream, stream.CanSeek ? (int)stream.Length : 0);
                dataSize = data.Length;

                // Close streams
                stream.Close();

                SaveFile(fileName, data);
            }

            return dataSize;
        }

        public static void SaveFile(string fileName, byte[] data)
        {
            CreateDirectoryStructure(fileName);

            // CreateFile replaces any existing file of the same name, so saving again overwrites
            // the old content.
            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            using (BinaryWriter writer = new BinaryWriter(isoStore.CreateFile(fileName)))
            {
                writer.Write(data);
            }
        }

        /// <summary>
        /// Reads until Read returns 0 and grows the buffer by doubling. For example, with a
        /// starting length of 4 and 5 bytes in the stream, the first Read fills all 4 bytes.
        /// ReadByte then returns the fifth byte, the buffer grows to 8, and that byte goes to index
        /// 4. The next Read returns 0, and the result is trimmed to 5 bytes.
        /// </summary>
        private static byte[] ReadFully(Stream stream, int initialLength)
        {
            // If we've been passed an unhelpful initial length, just
            // use 32K.
            if (initialLength < 1)
            {
                initialLength = 32768;
            }

            byte[] buffer = new byte[initialLength];
            int read = 0;

            int chunk;
            while ((chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
            {
                read += chunk;

                // If we've reached the end of our buffer, check to see if there's
                // any more information
                if (read == buffer.Length)
                {
                    int nextByte = stream.ReadByte();

                    // End of stream? If so, we're done
                    if (nextByte == -1)
                    {
                        // An exact fit returns the buffer unchanged, without the final trimming
                        // copy.
                        return buffer;
                    }

                    // Nope. Resize the buffer, put in the byte we've just
                    // read, and continue
                    byte[] newBuffer = new byte[buffer.Length * 2];
                    Array.Copy(buffer, newBuffer, buffer.Length);
                    newBuffer[read] = (byte)nextByte;
                    buffer = newBuffer;
                    read++;
                }
            }
            // Buffer is now too big. Shrink it.
            byte[] ret = new byte[read];
            Array.Copy(buffer, ret, read);
            return ret;
        }

        public static void SaveApplicaitonSetting(string key, object value)
        {
            IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;
            // The existing entry is replaced or a new one is added, and Save then writes the
            // settings to storage at once.
            if (appSettings.Contains(key))
            {
                appSettings[key] = value;
            }
            else
            {
                appSettings.Add(key, value);
            }

            appSettings.Save();
        }

        /// <summary>
        /// A missing key yields default(T), for example null for a reference type or 0 for an int.
        /// </summary>
        public static void ReadApplicaitonSetting<T>(string key, out T value)
        {
            IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;
            if (appSettings.Contains(key))
            {
                appSettings.TryGetValue(key, out value);
            }
            else
            {
                value = default(T);
            }
        }
    }
}
