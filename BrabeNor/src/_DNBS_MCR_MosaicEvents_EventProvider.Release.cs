namespace BrabeNor
{
    using System.Runtime.InteropServices;


    internal sealed partial class _DNBS_MCR_MosaicEvents_EventProvider
    {
        ~_DNBS_MCR_MosaicEvents_EventProvider()
        {
            this.ReleaseConnectionPoint();
        }

        /// <summary>
        /// Unadvises every sink still connected and releases the connection point.
        /// </summary>
        private void ReleaseConnectionPoint()
        {
            lock(this)
            {
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        return;
                    }
                    foreach (_DNBS_MCR_MosaicEvents_SinkHelper tmpSinkHelper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
                catch (System.Exception)
                {
                }
            }
        }
    }
}
