/*
 * One level of a process (FkfProcess), with its code, title and FldOrder position, plus a WebForm
 * name and a WebNewPage flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class ACTProcessLevel
{
    [Key]
    public int PkfProcessLevel { get; set; }
    public int FkfProcess { get; set; }
    public string? LevelCode { get; set; }
    public string? LevelTitle { get; set; }
    public int FldOrder { get; set; }
    public string? WebForm { get; set; }
    public bool WebNewPage { get; set; }
}
