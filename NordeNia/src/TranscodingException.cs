/*
 * Exception that carries a TranscodingError code, which can still be replaced through the Error
 * setter after construction.
 */
using System;

namespace NordeNia
{
    public class TranscodingException : Exception 
	{
        private TranscodingError _error;

        public TranscodingError Error
        {
            get { return _error; }
            set { _error = value; }
        }

        public TranscodingException(TranscodingError error)
		{
			_error = error;
		}
        public TranscodingException(TranscodingError error, string message) : base(message)
        {
            _error = error;
        }
    }
}
