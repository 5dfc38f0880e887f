namespace CrmWebApi.Application.Features.CRMContactRelations.Queries
{
    /// <summary>
    /// The contacts related to one contact (PkfCRMContact), one row each, for text messages.
    /// </summary>
    public class GetByContactIdForSmsQuery : IRequest<Response<List<GetCRMContactRelationByIdForSmsQueryDto>>>
    {
        public int PkfCRMContact { get; set; }
    }
}
