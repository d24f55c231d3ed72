// The data classes name the timecode Timecode: it is CTorbetorUtil's TimeCode (Clone, + fields).
global using Timecode = global::TimeCode;
