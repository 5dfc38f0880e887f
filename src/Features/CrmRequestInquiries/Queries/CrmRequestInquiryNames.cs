namespace CrmWebApi.Application.Features.CrmRequestInquiries.Queries;

/// <summary>
/// Names an inquiry's contact (name and family) and supplier party (full name, else name), as the
/// other lookups of this code name a contact and a party.
/// </summary>
internal static class CrmRequestInquiryNames
{
    public static async Task<CrmRequestInquiryDto> WithNames(this CrmRequestInquiryDto dto, ISadraUnitOfWork context, CancellationToken cancellationToken)
    {
        dto.ContactName = await context.CRMContact.GetAll.Where(c => c.PkfContact == dto.FkfContact)
            .Select(c => ((c.Name ?? "") + " " + (c.Family ?? "")).Trim()).FirstOrDefaultAsync(cancellationToken) ?? string.Empty;
        dto.SupplierName = await context.Treaters.GetAll.Where(t => t.pkfTreater == dto.FkfTreaterSupplier)
            .Select(t => t.fullName ?? t.name).FirstOrDefaultAsync(cancellationToken) ?? string.Empty;
        return dto;
    }
}
