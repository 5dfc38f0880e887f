using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Features.CrmRequestInquiries.Commands;

/// <summary>
/// The maps of the create command (a positional record, which the mapping scan cannot construct). The
/// header map leaves Details to the handler, which adds each line itself.
/// </summary>
public class CreateCrmRequestInquiryMapping : IMapFrom<CrmRequestInquiry>
{
    public void Mapping(Profile profile)
    {
        profile.CreateMap<CreateCrmRequestInquiryCommand, CrmRequestInquiry>().ForMember(d => d.Details, o => o.Ignore());
        profile.CreateMap<CreateCrmRequestInquiryDetailDto, CrmRequestInquiryDetail>();
    }
}
