/*
 * An MVVM Light message whose ClipItems is never null: a null or omitted argument is replaced by a
 * new empty collection.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Messaging;
using MCRTimeline.Model;

namespace MCRTimeline.Message
{
	public class UpdateClipBarMessage : MessageBase
	{
		public UpdateClipBarMessage(ObservableCollection<ClipBarItemInfo> clipItems = null)
		{
			ClipItems = clipItems ?? new ObservableCollection<ClipBarItemInfo>();
		}

		public ObservableCollection<ClipBarItemInfo> ClipItems { get; private set; }
       
	}
}
