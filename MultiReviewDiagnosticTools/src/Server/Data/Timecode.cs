// The data classes name the timecode Timecode: it is 033's TimeCode (Clone, + fields).
global using Timecode = global::TimeCode;
