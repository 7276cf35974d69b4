// Stands in for the DarkTonic.MasterAudio audio plug-in: the puzzles only name its namespace in a
// `using`, and a namespace needs one type to exist.
namespace DarkTonic.MasterAudio
{
    internal static class Placeholder
    {
    }
}
