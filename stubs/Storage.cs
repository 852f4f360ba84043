// Working replacement for the Xbox storage device (Microsoft.Xna.Framework.Storage), which MonoGame
// does not have: one device, each container a folder under the user's data folder.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        /// <summary>
        /// Always true in this stub, unlike XNA, where it turns false once the device is removed.
        /// </summary>
        public bool IsConnected
        {
            get { return true; }
        }

        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            IAsyncResult result = new CompletedResult(new StorageDevice(), state);
            callback?.Invoke(result);
            return result;
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SavedGames", displayName);
            IAsyncResult result = new CompletedResult(new StorageContainer(folder), state);
            callback?.Invoke(result);
            return result;
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedResult)result).Value;
        }
    }

    public class StorageContainer : IDisposable
    {
        private readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        /// <summary>
        /// Empty in this stub, because the file streams write directly, unlike XNA, where disposing
        /// the container is what commits the changes.
        /// </summary>
        public void Dispose()
        {
        }
    }

    // An operation that has already finished when it is begun.
    internal class CompletedResult : IAsyncResult
    {
        public CompletedResult(object value, object state)
        {
            Value = value;
            AsyncState = state;
        }

        public object Value { get; }
        public object AsyncState { get; }
        public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
        public bool CompletedSynchronously
        {
            get { return true; }
        }
        public bool IsCompleted
        {
            get { return true; }
        }
    }
}

namespace Microsoft.Xna.Framework.Net
{
}
