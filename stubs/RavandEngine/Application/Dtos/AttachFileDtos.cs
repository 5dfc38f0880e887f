// Stand-in for the RavandEngine workflow engine's attachment types (an outside library that cannot be had here).
namespace RavandEngine.Application.Dtos.AttachFile;

public class AttachFileRequestDto
{
    public Guid? Id { get; set; }
    public string FileName { get; set; }
    public string FileExtension { get; set; }
    public string FileData { get; set; }
}

public class AttachFileResponseDto
{
}
