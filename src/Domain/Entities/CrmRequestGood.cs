/*
 * A goods request header: AccYear, serial, status, project, store, treater, an optional workflow
 * instance, and creator and editor stamps, with its detail lines reached through a navigation
 * collection.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class CrmRequestGood
{
    [Key]
    public int PkfCrmRequestGood { get; set; }

    public int AccYear { get; set; }

    public int Serial { get; set; }

    public int FkfStatus { get; set; }

    public int FkfProject { get; set; }

    public int FkfStore { get; set; }

    public int FkfTreater { get; set; }

    public string? Description { get; set; }

    public string? RequestedDate { get; set; }

    /// <summary>
    /// RequestedDateM is a DateOnly, kept beside the RequestedDate string.
    /// </summary>
    public DateOnly? RequestedDateM { get; set; }

    public int? FkfWorkFlowInstance { get; set; }

    public int FkfContactCreator { get; set; }

    public string? CreateDate { get; set; }

    public DateTime CreateDateM { get; set; }

    public int? FkfContactEditor { get; set; }

    public string? EditDate { get; set; }

    public DateTime? EditDateM { get; set; }

    /// <summary>
    /// Entity Framework reads this ForeignKey as naming CrmRequestGoodDetail.FkfCrmRequestGood as
    /// the dependent key; the collection starts as an empty list, not null.
    /// </summary>
    [ForeignKey(nameof(CrmRequestGoodDetail.FkfCrmRequestGood))]
    public virtual ICollection<CrmRequestGoodDetail> CrmRequestGoodDetails { get; set; } = new List<CrmRequestGoodDetail>();
}
