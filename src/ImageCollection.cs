/*
 * Keeps a sorted list of full paths to image files found under a folder, rebuilt whenever Location
 * is assigned. Images is the same ObservableCollection instance for the object's lifetime and is
 * emptied and refilled in place, so a binding made once keeps seeing each reload.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace PhotoBook
{
    public class ImageCollection
    {
        string location;
        ObservableCollection<string> images = new ObservableCollection<string>();

        public ImageCollection()
        {
        }

        public ObservableCollection<string> Images
        {
            get { return images; }
        }

        public string Location
        {
            get { return location; }
            set 
            {  
                location = value;
                // Reloads even when the same folder is assigned again, which picks up files added
                // since the last load.
                Reload();
            }
        }

        public string FirstImage
        {
            get
            {
                // An empty collection yields an empty string rather than an exception.
                if (Images.Count != 0)
                {
                    return Images[0];
                }
                else
                {
                    return "";
                }
            }
        }

        private void Reload()
        {
            images.Clear();
            // A missing folder leaves Images empty. An unreadable subfolder is skipped.
            if (Directory.Exists(location))
            {
                DirectoryInfo dinfo = new DirectoryInfo(location);

                // Get all files in the folder and its subfolders
                FileInfo[] files = dinfo.GetFiles("*.*", new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true, AttributesToSkip = 0 });
                
                // Add all the files that are acceptable images to the
                // Images collection.
                foreach (FileInfo file in files)
                {
                    if (IsImage(file))
                    {
                        images.Add(file.FullName);
                    }
                }


                //std arrange
                int i, j;
                string tempString;
                // Bubble sort in place using string.CompareTo, a culture-aware comparison of the
                // full paths. For example, [b.jpg, a.jpg] swaps on the first pass. Each swap
                // raises collection-change notifications.
                for (i = 0; i < images.Count; i++)
                {
                    for (j = 0; j < images.Count - i - 1; j++)
                    {
                        if (images[j].CompareTo(images[j + 1]) > 0)
                        {
                            tempString = images[j];
                            images[j] = images[j + 1];
                            images[j + 1] = tempString;
                        }
                    }
                }

            }
        }

        private bool IsImage(FileInfo file)
        {
            // Return true if this file has an extension we like.
            string ext = file.Extension.ToLower();
            // Only .jpg, .gif and .png pass, in any letter case because of ToLower. Files ending
            // in .jpeg or .bmp are left out.
            if ((ext == ".jpg") || (ext == ".gif") || (ext == ".png")) return true;
            else return false;
        }
    }
}
