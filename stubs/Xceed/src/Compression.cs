// Stand-in for Xceed.Compression (Xceed Zip for .NET is not served): the compression methods 006's Zip names.
namespace Xceed.Compression
{
    public enum CompressionMethod { Stored = 0, Deflated = 8 }
}
