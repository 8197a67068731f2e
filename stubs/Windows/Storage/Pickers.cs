// Stand-in of the Windows Runtime (not on these machines): the file open picker. There is no person to
// pick: it writes one line to the console and hands back the file the environment variable
// TELROTEC_PICKED_FILE names (none, as if the person cancelled, when it is unset or no such file),
// through the app's OnActivated on the UI thread, as the phone does after picking.
using System;
using System.Collections.Generic;
using System.IO;
using Windows.ApplicationModel.Activation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Windows.Storage.Pickers
{
    public enum PickerViewMode { List, Thumbnail }

    public enum PickerLocationId { DocumentsLibrary, ComputerFolder, Desktop, Downloads, HomeGroup, MusicLibrary, PicturesLibrary, VideosLibrary, Objects3D, Unspecified }

    public sealed partial class FileOpenPicker
    {
        public FileOpenPicker()
        {
            FileTypeFilter = new List<string>();
            ContinuationData = new ValueSet();
        }

        public PickerViewMode ViewMode { get; set; }

        public PickerLocationId SuggestedStartLocation { get; set; }

        public IList<string> FileTypeFilter { get; private set; }

        public ValueSet ContinuationData { get; private set; }

        public void PickSingleFileAndContinue()
        {
            var path = Environment.GetEnvironmentVariable("TELROTEC_PICKED_FILE");
            var files = new List<StorageFile>();
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                files.Add(new StorageFile(Path.GetFullPath(path)));
            }
            Console.WriteLine("[file picker] {0} -> {1}", string.Join(" ", FileTypeFilter), files.Count > 0 ? files[0].Path : "cancelled");
            var args = new FileOpenPickerContinuationEventArgs(files, ContinuationData);
            CoreDispatcher.Main.Post(() => Application.Current.OnActivated(args));
        }
    }
}
