/*
 * Live device carrying an audio format and a sample rate, both written as XML attributes. Each
 * setter raises a change notification on every assignment, even an unchanged one. It is marked
 * with CanDragDropDevice(true) and tied to LiveAudioTemplate.
 */
using System.Xml.Serialization;
using Valnebex.Web.Silverlight.Core.Behaviors;
using Valnebex.Web.Silverlight.Core.Presentation;

namespace Valnebex.Web.Silverlight.Core.DomainModel.LiveTree
{
	[CanDragDropDevice(true)]
	[DataTemplate("LiveAudioTemplate")]
	public class LiveMicrophone : LiveDevice
	{
		private AudioFormat _audioFormat;
		private SampleRate _sampleRate;

		[XmlAttribute]
		public AudioFormat AudioFormat
		{
			get { return _audioFormat; }
			set
			{
				_audioFormat = value;
				OnPropertyChanged("AudioFormat");
			}
		}

		[XmlAttribute]
		public SampleRate SampleRate
		{
			get { return _sampleRate; }
			set
			{
				_sampleRate = value;
				OnPropertyChanged("SampleRate");
			}
		}
	}
}
