// The one project-wide alias: nfloat is NFloat, as in .NET for iOS (the app project has the same alias).
#pragma warning disable CS8981 // a lower-case type name, on purpose
global using nfloat = System.Runtime.InteropServices.NFloat;
