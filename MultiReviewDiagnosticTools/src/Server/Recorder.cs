/*
 * Describes one recorder of a server by its index, name and train id, and derives a camera letter
 * from the index.
 */
namespace MultiReviewDiagnosticTools.Server
{
	public class Recorder
	{
		public Recorder(Server server, byte index, string name, string trainId = "")
		{
			Server = server;
			Index = index;
			Name = name;
			Train = trainId;
		}

		public Server Server
		{
			get; internal set;
		}

		public byte Index
		{
			get; private set;
		}

		public char Camera
		{
			// Index 0 gives 'A' and index 2 gives 'C'.
			get { return (char)('A' + Index); }
		}

		public string Name
		{
			get; private set;
		}

		public string Train
		{
			get; private set;
		}
	}
}
