// Stand-in for Grasshopper's file reading (GH_IO.Serialization), which can't be had here: the
// reader a saved component is read back from. The host opens no saved files, so none is made.
namespace GH_IO.Serialization
{
    public interface GH_IReader
    {
        GH_IReader FindChunk(string name);
        bool TryGetInt32(string itemName, ref int value);
    }
}
