using System.Runtime.CompilerServices;

// The view models are internal: the tests drive them as the window does.
[assembly: InternalsVisibleTo("MultiCameraReview.Tests")]
