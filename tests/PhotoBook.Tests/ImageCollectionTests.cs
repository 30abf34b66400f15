using System;
using System.IO;
using System.Runtime.Versioning;
using PhotoBook;
using Xunit;

namespace PhotoBook.Tests
{
    /// <summary>
    /// Every test gets its own folder under the temp path, deleted with all it holds in Dispose, so
    /// tests never see each other's files.
    /// </summary>
    public class ImageCollectionTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PhotoBookTests" + Guid.NewGuid().ToString("N"));

        public ImageCollectionTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string Write(string name)
        {
            string file = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The files are left empty; the expected lists depend only on their names.
            File.WriteAllText(file, "");
            return file;
        }

        [Fact]
        public void ListsThePicturesOfTheFolderAndItsSubfoldersSortedByPath()
        {
            // Written out of order. The upper-case .PNG is listed while .txt and .jpeg are not,
            // and the subfolder's file sorts after the top-level ones by path.
            string second = Write("0002.PNG");
            string first = Write("0001.jpg");
            string inner = Write(Path.Combine("more", "0003.gif"));
            Write("notes.txt");
            Write("0004.jpeg");

            ImageCollection collection = new ImageCollection();
            collection.Location = folder;

            Assert.Equal(new[] { first, second, inner }, collection.Images);
            Assert.Equal(first, collection.FirstImage);
        }

        [Fact]
        public void AMissingFolderGivesNoImages()
        {
            ImageCollection collection = new ImageCollection();
            collection.Location = Path.Combine(folder, "missing");

            Assert.Empty(collection.Images);
            Assert.Equal("", collection.FirstImage);
        }

        [Fact]
        [UnsupportedOSPlatform("windows")]
        public void AnUnreadableSubfolderIsSkipped()
        {
            string first = Write("0001.jpg");
            string locked = Path.GetDirectoryName(Write(Path.Combine("locked", "0002.jpg")));
            File.SetUnixFileMode(locked, UnixFileMode.None);
            try
            {
                ImageCollection collection = new ImageCollection();
                collection.Location = folder;

                // Only the readable file is checked; the point is that the locked folder raises no
                // error.
                Assert.Contains(first, collection.Images);
            }
            finally
            {
                // Restores the permissions so that Dispose can delete the folder.
                File.SetUnixFileMode(locked, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            }
        }

        [Fact]
        public void AnotherLocationReplacesTheList()
        {
            Write("0001.jpg");
            string other = Write(Path.Combine("other", "0009.png"));
            ImageCollection collection = new ImageCollection();
            collection.Location = folder;

            // The second folder's list replaces the first; 0001.jpg, though in the folder above,
            // is gone.
            collection.Location = Path.GetDirectoryName(other);

            Assert.Equal(new[] { other }, collection.Images);
        }
    }
}
