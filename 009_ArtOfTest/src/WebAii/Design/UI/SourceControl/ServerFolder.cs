/*
 * Loads a source control folder tree lazily. ItemPrepared stores the server and the tree item and
 * adds a placeholder child. The first expansion calls Populate, which swaps the placeholder for
 * the folder's subfolders as queried from the server.
 */
using System;
using System.Collections.ObjectModel;
using Telerik.Windows;
using Telerik.Windows.Controls;
using ArtOfTest.Common.SourceControl;
using System.Windows;
using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI.SourceControl
{
	internal class ServerFolder : ServerItem
	{
		ObservableCollection<ServerItem> _contents =
			new ObservableCollection<ServerItem>();

		ISourceControl _server;
		RadTreeViewItem _uiItem = null;
		bool _populated = false;

		public ServerFolder(IRepositoryInfo repo, string path)
			: base(repo, path)
		{
		}

		public ObservableCollection<ServerItem> Contents
		{
			get
			{
				return _contents;
			}
		}

		internal override void ItemPrepared(ISourceControl server,
			RadTreeViewItem treeViewItem)
		{
			_server = server;
			_uiItem = treeViewItem;

			// Add dummy item
			Contents.Add(new DummyServerItem());

			// The handler detaches itself after its first run, so later expansions reuse the
			// contents already loaded.
			_uiItem.Expanded += new EventHandler<RadRoutedEventArgs>(_uiItem_Expanded);
		}

		void _uiItem_Expanded(object sender, RadRoutedEventArgs e)
		{
			BindProjectDialog bind = _uiItem.ParentOfType<BindProjectDialog>();
			bind.Cursor = Cursors.Wait;
			Populate();
			bind.Cursor = Cursors.Arrow;
			_uiItem.Expanded -= new EventHandler<RadRoutedEventArgs>(
				_uiItem_Expanded);
		}

		internal void Populate()
		{
			// Needs ItemPrepared first, since it relies on _server being set and on the
			// placeholder sitting at index 0. Only Folder entries are kept; files and other types
			// are skipped.
			if (!_populated)
			{
				// Clear dummy
				Contents.RemoveAt(0);

				// Get folders
				ServerItemInfo[] folders = _server.QueryFolderContents(Repository, Path);
				foreach (ServerItemInfo folder in folders)
				{
					// Filter for paths only
					switch (folder.Type)
					{
						case ServerItemType.Folder:
							Contents.Add(new ServerFolder(Repository, folder.Path));
							break;
					}
				}
				_populated = true;
			}
		}
	}
}
