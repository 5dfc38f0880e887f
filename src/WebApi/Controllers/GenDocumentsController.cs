namespace CrmWebApi.WebApi.Controllers;

public partial class GenDocumentsController : ApiControllerBase { }
