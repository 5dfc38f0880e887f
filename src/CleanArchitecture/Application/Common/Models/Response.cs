/*
 * Each constructor sets Succeeded from its own inputs: the parameterless and data-only ones
 * succeed, the message one fails, and the ones taking an error list or a flag follow that input.
 */
namespace CleanArchitecture.Application.Common.Models;

/// <summary>
/// The envelope every job returns: its data, whether it succeeded, and the messages that say why not.
/// </summary>
public class Response<T>
{
    public Response()
    {
        Succeeded = true;
    }

    public Response(T data)
    {
        Succeeded = true;
        Data = data;
    }

    public Response(string message)
    {
        Succeeded = false;
        Messages = message;
    }

    public Response(T data, List<string> errorList)
    {
        // Succeeds only when errorList is null or empty; a list with one entry makes Succeeded
        // false even though Data is still set.
        Succeeded = errorList is null || errorList.Count == 0;
        Data = data;
        ErrorList = errorList;
    }

    public Response(T data, bool succeeded)
    {
        Succeeded = succeeded;
        Data = data;
    }

    public Response(bool isSuccess, IEnumerable<string>? errors = null)
    {
        Succeeded = isSuccess;
        ErrorList = errors?.ToList();
    }

    public bool Succeeded { get; set; }
    public string? Messages { get; set; }
    public List<string>? ErrorList { get; set; }
    public T Data { get; set; }
}
