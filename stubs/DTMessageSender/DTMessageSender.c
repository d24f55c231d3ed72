/* Stand-in for the native diagnostic message sender (DTMessageSender) that MultiCameraReview.Core's
 * logger calls for every log entry: the diagnostic tool that would receive these messages is not
 * part of this repository, so the stand-in takes the message and sends it nowhere. */
typedef struct
{
    int logType;
    char log[1024];
} DT_LOGINFO_MESSAGE;

void DT_SendLogInfo(DT_LOGINFO_MESSAGE *logInfo)
{
    (void)logInfo;
}
