// The handheld's orientation type, not System.Windows.Forms.ScreenOrientation, is meant wherever
// a file imports both namespaces.
global using ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation;
