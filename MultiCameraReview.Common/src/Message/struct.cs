namespace MultiCameraReview.Common.Message
{
    using ObroRen;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
}
