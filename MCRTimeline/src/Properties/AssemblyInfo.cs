using System.Runtime.CompilerServices;

// The marker store (MarkersInfoForStore, MarkerForStore) is internal; Tests.Timeline checks its round trip.
[assembly: InternalsVisibleTo("MultiCameraReview.Tests")]
