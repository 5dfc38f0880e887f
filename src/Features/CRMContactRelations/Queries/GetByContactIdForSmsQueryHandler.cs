using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using Resources;

namespace CrmWebApi.Application.Features.CRMContactRelations.Queries
{
    /// <summary>
    /// Builds a per-contact list for SMS use from every relation of one contact. Each contact
    /// appears once, paired with the job and relation titles of its relations to the requested
    /// contact.
    /// </summary>
    public class GetByContactIdForSmsQueryHandler : BaseRequestHandler<GetByContactIdForSmsQuery,
        Response<List<GetCRMContactRelationByIdForSmsQueryDto>>>
    {
        private readonly ICRMContactRelationDapperRepository _CRMContactRelationDapperRepository;

        public GetByContactIdForSmsQueryHandler(IMapper mapper, ICRMContactRelationDapperRepository CRMContactRelationDapperRepository, ISender mediator) : base(mapper)
        {
            _CRMContactRelationDapperRepository = CRMContactRelationDapperRepository;
        }

        protected async override Task<Response<List<GetCRMContactRelationByIdForSmsQueryDto>>> HandleRequestAsync(GetByContactIdForSmsQuery input, CancellationToken cancellationToken)
        {
            // A null query or a zero contact id returns a null list with a required-field message.
            if (input == null || input.PkfCRMContact == 0)
                return new Response<List<GetCRMContactRelationByIdForSmsQueryDto>>(null,
                    new List<string>() { String.Format(Resources.Messages.Errors.IsRequired, "شناسه مخاطب") });

            var relationRows = await _CRMContactRelationDapperRepository.GetCRMContactRelationByPkfContactAsync(input.PkfCRMContact);
            // Collects every contact id found on either side of the returned rows, leaving out a
            // null child. Example: rows (parent 5, child 7) and (parent 5, child 9) give [7,
            // 9, 5].
            var contactIds = relationRows.Where(r => r.FkfContactChild != null).Select(r => r.FkfContactChild.GetValueOrDefault()).ToList().Union(relationRows.Select(r => r.FkfContactParent).ToList()).ToList().Distinct().ToList();
            var smsRows = new List<GetCRMContactRelationByIdForSmsQueryDto>();
            // Example: for contact 5 with rows (parent 5, child 7) and (parent 5, child 9),
            // contactIds is [7, 9, 5]. Contacts 7 and 9 each get the titles of their own row, and
            // 5 gets a row with its name only.
            foreach (var item in contactIds)
            {
                // The requested contact's own row keeps empty job and relation titles, because
                // those titles describe the other side of each relation.
                if (input.PkfCRMContact == item)
                {
                    var parent = relationRows.FirstOrDefault(r => r.FkfContactParent == item);
                    // The name comes from ParentName when the contact appears as a parent in any
                    // row; otherwise it comes from ChildName of a row where it is the child. Every
                    // id in contactIds came from some row, so one of these two lookups finds a
                    // match.
                    var child = parent == null ? relationRows.FirstOrDefault(r => r.FkfContactChild == item) : parent;
                    var thisFkfContact = parent == null ? child.FkfContactChild.GetValueOrDefault() : parent.FkfContactParent;
                    var currentData = smsRows.Where(r => r.FkfContact == thisFkfContact).FirstOrDefault();
                    smsRows.Add(
                               new GetCRMContactRelationByIdForSmsQueryDto
                               {

                                   ContactJobTitle = "",
                                   ContactName = parent == null ? child.ChildName : parent.ParentName,
                                   FkfContact = item,
                                   RelationTypeTitle = ""

                               }
                            );

                }
                else
                {
                    var parent = relationRows.FirstOrDefault(r => r.FkfContactParent == item);
                    var child = parent == null ? relationRows.FirstOrDefault(r => r.FkfContactChild == item) : parent;
                    var thisFkfContact = parent == null ? child.FkfContactChild.GetValueOrDefault() : parent.FkfContactParent;
                    var currentData = smsRows.Where(r => r.FkfContact == thisFkfContact).FirstOrDefault();
                    // The first time a contact is seen, its row takes the job and relation titles
                    // of all its relations, joined with " , " as below.
                    var relations = relationRows.Where(r => r.FkfContactParent == item || r.FkfContactChild == item).ToList();
                    // relations always has at least one row here, because item was taken from
                    // relationRows. That keeps the unseeded Aggregate calls below from running on
                    // an empty sequence.
                    if (currentData == null)
                        smsRows.Add(
                                   new GetCRMContactRelationByIdForSmsQueryDto
                                   {

                                       ContactJobTitle = relations.Select(r => r.ContactJobTitle).Aggregate((a, b) => a + " , " + b),
                                       ContactName = parent == null ? child.ChildName : parent.ParentName,
                                       FkfContact = item,
                                       RelationTypeTitle = relations.Select(r => r.RelationTypeTitle).Aggregate((a, b) => a + " , " + b)

                                   }
                                );

                    else
                    {
                        currentData.ContactJobTitle += " , " + (parent ?? child).ContactJobTitle;
                        currentData.RelationTypeTitle += " , " + (parent ?? child).RelationTypeTitle;

                    }
                }
            }


            // Rows come out in contactIds order: child ids first, then parent ids that were not
            // already present.
            return new Response<List<GetCRMContactRelationByIdForSmsQueryDto>>(smsRows);
        }
    }
}
