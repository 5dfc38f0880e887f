/*
 * Declares asynchronous attachment calls that list attachments by a Guid and fetch or delete one
 * by integer key, each result wrapped in a Response.
 */
using CleanArchitecture.Application.Common.Models;
using RavandEngine.Application.Dtos.AttachFile;

namespace CrmWebApi.Application.Common.Interfaces.Services.GenDocuments;

public interface IGenDocumentService
{    
    Task<Response<List<AttachFileResponseDto>>> GetAttachFiles(Guid UId);
    Task<Response<AttachFileResponseDto>> GetAttachFileById(int pkfDocument);
    Task<Response<AttachFileResponseDto>> DeleteAttachFileById(int pkfDocument);
}
