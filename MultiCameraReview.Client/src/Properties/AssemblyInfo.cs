using System.Reflection;
using System.Runtime.InteropServices;
using MultiCameraReview.Common;
using MultiCameraReview.Core.Attributes;
using MultiCameraReview.Core.Core;

[assembly: AssemblyTitle("MultiCameraReview.Client")]
[assembly: AssemblyProduct("MultiReview")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

// The modes the client enables the storyboard, Shift+E and the save mode in (read by ComponentLoader).
[assembly: StoryBoardModeEnable(ModeType.HighLights, ModeType.RePlay, ModeType.SmartReplay)]
[assembly: ShiftEFunctionEnable(ModeType.RePlay, ModeType.SmartReplay)]
[assembly: SaveModeVisibilityList(ModeType.HighLights, ModeType.RePlay, ModeType.SmartReplay)]
