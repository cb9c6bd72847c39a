/*
 * Manages .pak mod files across two folders: an external folder that stores every mod and an
 * internal folder that the mods are copied into. Each folder path is kept in its own text file and
 * shown in a label. loadMods fills modList with the external folder's .pak names, and the arrow
 * buttons move names between modList and activeList. Loading copies the activeList files into the
 * internal folder. A collection is a subfolder of the external folder holding copies of the chosen
 * files, and loading one reads its file names back into activeList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Forms;
using System.Media;

namespace NMS_Mod_Loader
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Both are relative file names, so they resolve against the process working directory.
        /// Each file holds one folder path written with WriteLine, which is why readers strip
        /// "\r\n".
        /// </summary>
        private string exPath = "externalPath.txt";
        private string inPath = "internalPath.txt";
        
        public MainWindow()
        {
            InitializeComponent();
            try
            {
                //two main text files - keep track of internal/external path location
                if (File.Exists(exPath))
                {
                    // The label shows the raw file text, trailing line break included. loadMods
                    // rereads the file itself instead of using the label.
                    CurrExternal.Content = File.ReadAllText(exPath);
                    loadMods();
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }
            try
            {
                // Unlike the external block, any failure here is swallowed and the label keeps its
                // XAML content.
                if (File.Exists(inPath))
                {
                    CurrInternal.Content = File.ReadAllText(inPath);  
                }
                
            }
            catch (Exception)
            {
            }
        }

        //standard browse button boilerplate
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.RootFolder = Environment.SpecialFolder.Desktop;
            fbd.Description = "Select external mod folder";
            fbd.ShowNewFolderButton = true;
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK) //OK
            {
                string result = fbd.SelectedPath;
              
                CurrExternal.Content = result;


                //write external path to external path text file
                if (File.Exists(exPath))
                {
                    // After delete-and-rewrite the file holds only the new path plus a line break,
                    // e.g. "D:\Mods" followed by "\r\n".
                    File.Delete(exPath);
                }
                using (StreamWriter outputFile = new StreamWriter(exPath))
                {
                    outputFile.WriteLine(result);


                }
              
            }
            // This runs even when the dialog is cancelled, so Cancel still reloads modList from
            // the saved path if the file exists.
            if (File.Exists(exPath))
            {
                try
                {
                    loadMods(); //load mods into list from new folder
                }
                catch
                {
                    System.Windows.MessageBox.Show("Error!");
                }
            }
        }


        private void PCBANKSButton_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.RootFolder = Environment.SpecialFolder.Desktop;
            fbd.Description = "Select internal mod folder";
            fbd.ShowNewFolderButton = true;
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK) //OK
            {
                string result = fbd.SelectedPath;
            
                CurrInternal.Content = result;


                //write internal path to internal path text file
                if (File.Exists(inPath))
                {
                    File.Delete(inPath);
                }
                // Changing the internal path does not reload either list, because only the
                // external folder feeds modList.
                using (StreamWriter outputFile = new StreamWriter(inPath))
                {
                    outputFile.WriteLine(result);


                }

            }
        }

        private void loadMods() //load available mods based on written external path
        {
            // Only modList is cleared, so a name already in activeList shows up in both lists
            // after a reload.
            modList.Items.Clear();
            var dir = new DirectoryInfo(File.ReadAllText(exPath).Replace("\r\n", ""));

            // Only top-level .pak files are listed, and only by name. Later steps rebuild full
            // paths by combining each name with the saved folder path.
            foreach (var file in dir.GetFiles("*.pak"))
            {
                modList.Items.Add(file.Name);
            }
        }

        private void rightButton_Click(object sender, RoutedEventArgs e) //move items from available to selected collection
        {
            if (modList.SelectedItem == null)
            {
                return;
            }
            // Items move by string value. Remove drops the first matching entry.
            string addedItem = modList.SelectedItem.ToString();
            activeList.Items.Add(addedItem);
            modList.Items.Remove(addedItem);
        }

        private void leftButton_Click(object sender, RoutedEventArgs e) //move items from selected collection to available
        {
            if (activeList.SelectedItem == null)
            {
                return;
            }
            string removedItem = activeList.SelectedItem.ToString();
            modList.Items.Add(removedItem);
            activeList.Items.Remove(removedItem);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e) //activeList loadup
        {
            try {

                string destination = File.ReadAllText(inPath).Replace("\r\n", "");
                string source = File.ReadAllText(exPath).Replace("\r\n", "");

                var directory = new DirectoryInfo(destination);
                // Every .pak in the internal folder is deleted first, so that folder ends up
                // holding exactly the activeList mods. If a copy throws partway, the folder keeps
                // only the files copied so far.
                foreach (FileInfo file in directory.GetFiles("*.pak"))
                {
                    file.Delete();
                }

                foreach (string file in activeList.Items)
                {

                    string sourceFile = System.IO.Path.Combine(source, file);
                    string destinationFile = System.IO.Path.Combine(destination, file);
                    string src = sourceFile.Replace("\r\n", "");
                    string dest = destinationFile.Replace("\r\n", "");
                    // Overwrite is true, so a same-named file already at the destination is
                    // replaced.
                    File.Copy(src, dest, true);
                }
                System.Windows.MessageBox.Show("Mods loaded!");
            }
            catch
            {
                System.Windows.MessageBox.Show("Error!"); //this occurs either when a folder isn't in place, or if a file is being used in the transfer process
            }

        }

        private void Button_Click_2(object sender, RoutedEventArgs e) //refresh collection
        {
            try
            {
                loadMods();
                System.Windows.MessageBox.Show("Available mods refreshed!");
            }
            catch
            {
                System.Windows.MessageBox.Show("Error!");
            }
        }

        private void Button_Click_3(object sender, RoutedEventArgs e) //save collection
        {
            try
            {
                string source = File.ReadAllText(exPath);
                source = source.Replace("\r\n", "");
                // The collection folder sits inside the external folder and is named after
                // collName.Text. For example, "D:\Mods" and "Set1" give "D:\Mods\Set1\".
                string destination = System.IO.Path.Combine(source, collName.Text) + "\\";
                // CreateDirectory does nothing if the folder exists. Files saved there earlier
                // that are no longer in activeList stay in place.
                Directory.CreateDirectory(destination);
                foreach (string file in activeList.Items)
                {
                    string sourceFile = System.IO.Path.Combine(source, file);
                    string destinationFile = destination + file;
                    string src = sourceFile.Replace("\r\n", "");
                    string dest = destinationFile.Replace("\r\n", "");
                    File.Copy(src, dest, true);
                }
                System.Windows.MessageBox.Show("Collection Saved!");
            }
            catch
            {
                System.Windows.MessageBox.Show("Error!");
            }
        }

        private void Button_Click_4(object sender, RoutedEventArgs e) //load collection
        {
            try
            {
                string source = File.ReadAllText(exPath);
                source = source.Replace("\r\n", "");
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                // The dialog starts at the external folder, where saved collections are created.
                fbd.SelectedPath = source;
                fbd.Description = "Select internal mod folder";
                fbd.ShowNewFolderButton = true;
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK) //OK
                {
                    string result = fbd.SelectedPath;

                    string destination = File.ReadAllText(inPath);
                    var dir = new DirectoryInfo(result);
                    // Only top-level .pak files of the chosen folder are read.
                    FileInfo[] pakFiles = dir.GetFiles("*.pak");

                    // The chosen folder's .pak names replace activeList. The mods it held go back
                    // to modList.
                    foreach (string item in activeList.Items)
                    {
                        modList.Items.Add(item);
                    }
                    activeList.Items.Clear();
                    // Only the names are kept, so loading mods later copies them from the external
                    // folder root, not from the collection folder. These names are not removed
                    // from modList, so a name can appear in both lists.
                    foreach(FileInfo pakFile in pakFiles)
                    {
                        activeList.Items.Add(pakFile.Name);
                    }
                }
            }
            catch
            {
                System.Windows.MessageBox.Show("Error!");
            }
        }
    }
}
