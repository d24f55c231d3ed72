/*
 * Console harness that opens one media file and sets up a pull transcoder with one encoder
 * descriptor and a tracing data callback. It queues one job starting at the media's in point, then
 * closes the transcoder, which waits for that job to finish.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using NordeNia;

internal class TestsDhl
{
	/// <summary>
	/// Called for each encoded block; it traces only the length and metadata, not the bytes.
	/// </summary>
	public static void MyTestDelegate(object cookie, int media, int index, byte[] data, UInt64 qwDuration)
    {
		Trace.WriteLine("Ceci est un test d'une importance capitale pour l'avenir d'TORBETOR, de la Wallonie, de l'Europe et du monde.");
		Trace.WriteLine("cookie = " + cookie + " media = " + media + " index = " + index + " data.Length = " + data.Length + " qwDuration = " + qwDuration);
    }
	
	private static void Main()
    {
		Console.Write("Begin");
		
		string myMedia = @"D:\testFile.mxf";
		
		IMediaDesc media = MainFactory.CreateMediaDesc(myMedia);
				
		string torbetorXtAccessPath = @"C:\Program Files (x86)\TORBETOR Broadcast Equipment\XTAccess";
		string defaultProfileFile = @"Encoder Profiles\Default TORBETOR Profiles 2.0";
		string completePathDefaultProfileFile = Path.Combine(torbetorXtAccessPath,defaultProfileFile);

		MainFactory.CreateTranscodingDesc("MyLittleEncoder1",Path.Combine(completePathDefaultProfileFile,"MJPEG_SD_TORBETOR MXF.xml"),@"D:\trululu1.mxf");
		// Only this descriptor goes into the list passed to Init.
		ITranscodingDesc desc2                                 = MainFactory.CreateTranscodingDesc("MyLittleEncoder2",Path.Combine(completePathDefaultProfileFile,"JPEG.xml"),@"D:\tmp");

		IPullTranscoder   transcoder                     = MainFactory.CreatePullTranscoder();
		
		ITranscodingDesc[] myDescList                          = new ITranscodingDesc[] {desc2};
		TranscodeHandlerDeleg handler = new TranscodeHandlerDeleg(MyTestDelegate);
		
		// "Player1" is the log filename argument, and this overload sets no error callback.
		transcoder.Init(media, handler, null, "Player1", myDescList);

		
		// ... For test purpose only
		string[] desc2List = new string[]{"MyLittleEncoder2"};

		XmlDocument mediaInfo = MainFactory.ReadMediaInfo(myMedia);
		string TCinString = mediaInfo.SelectSingleNode("infos/tcin_incl").InnerText;
		uint TCin = uint.Parse(TCinString);
		// The in point is read as a tc32 value, turned into a time here, and turned back into tc32
		// inside EnqueueTranscodingRequest.
		TimeSpan startTime1 = transcoder.Tc32ToTime(TCin);

		// Converts 10 tc32 units into a time span to use as the duration.
		TimeSpan durationTime1 = transcoder.Tc32ToTime(10);
		
		transcoder.EnqueueTranscodingRequest(desc2List,startTime1,durationTime1);

		// Blocks until the queued job has finished and the player is released.
		transcoder.Close();

		Console.Write("End");
		Console.ReadLine();
	}
}
