/*
 * Declares one-way WCF operations that report initialization settings, player state, timecode with
 * an array of decibel levels, media limits, media open and close, picture size, snapshot results
 * and errors. Because every operation is one-way, the sender does not wait for a reply or see
 * failures inside the receiver.
 */
using System;
using System.ServiceModel;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.SoftwarePlayer.Api
{
    public interface ISoftwarePlayerCommandsCallback: IDisposable
    {
        [OperationContract(IsOneWay = true)]
        void OnInitialized(AudioConfig audioConfig, VideoConfig videoConfig);

        [OperationContract(IsOneWay = true)]
        void OnStateChanged(PlayerStateEnum state);

        [OperationContract(IsOneWay = true)]
        void OnTimecodeChanged(ulong tc, float[] maxDbLevels);

        [OperationContract(IsOneWay = true)]
        void OnMediaLimitsChanged(ulong tcIn, ulong tcOutExcl, bool isGrowing);

        [OperationContract(IsOneWay = true)]
        void OnMediaChanged(MediaDescription mediaDescription);

        [OperationContract(IsOneWay = true)]
        void OnMediaClosed();

        [OperationContract(IsOneWay = true)]
        void OnSizeChanged(int width, int height, VideoAspectRatioEnum ratio);

        [OperationContract(IsOneWay = true)]
        void OnSnapShotDone(UInt64 retval);

        /// <summary>
        /// The Exception must travel through WCF serialization.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnError(Exception exception);
    }
}
