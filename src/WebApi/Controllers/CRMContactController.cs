namespace CrmWebApi.WebApi.Controllers;

public partial class CRMContactController : ApiControllerBase { }
