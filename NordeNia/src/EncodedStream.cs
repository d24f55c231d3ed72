/*
 * Holds an encoded byte buffer; the array is kept by reference, not copied.
 */
namespace NordeNia
{
    internal class EncodedStream : IEncodedStream
    {
        public byte[] Data 
        {
			get { return _data; }
			set { _data = value; }
		}
        
        private byte[] _data;
    }
}
