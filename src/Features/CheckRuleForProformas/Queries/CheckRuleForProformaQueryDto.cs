/*
 * Result of the proforma rule check: an overall pass flag plus one message per broken rule.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Features.CheckRuleForProformas.Queries;
public class CheckRuleForProformaQueryDto
{
    public bool AllRuleValidate { get; set; }
    public List<string> InvalidText { get; set; }
}
