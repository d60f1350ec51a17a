/*
 * Callbacks for an unpacking routine: it reports what it reads, asks whether to stop, and asks for
 * each path whether to unpack it.
 */
namespace BrineLia
{
    public interface IShellFileZipProgress
    {
        bool GetIsBreak();
        string DirRead { get; set; }
        string FileRead { get; set; }
        string ArhiveRead { get; set; }
        bool GetIsFileUnPack(string path);
    }
}
