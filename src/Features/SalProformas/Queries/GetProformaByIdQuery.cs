/*
 * Looks up one proforma by its key and returns it as a SalProformaDto inside a Response. The query
 * object carries only the key. The handler filters the unit of work's proforma set, projects the
 * match to the DTO and takes the first result.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.SalProformas;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using CleanArchitecture.Application.Features;

namespace CrmWebApi.Application.Features.SalProformas.Queries;

public class GetProformaByIdQuery: IRequest<Response<SalProformaDto>>
{
    public int PkfProforma { get; set; }
}

public class GetProformaByIdQueryHandler : BaseRequestHandler<GetProformaByIdQuery, Response<SalProformaDto>>
{

    private readonly ISadraUnitOfWork _unitOfWork;
    public GetProformaByIdQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper) => _unitOfWork = unitOfWork;

    protected override async Task<Response<SalProformaDto>> HandleRequestAsync(GetProformaByIdQuery input, CancellationToken cancellationToken)
    {
        var result = new Response<SalProformaDto>();
        var data = _unitOfWork.SalProformas.GetAll;
        // ProjectTo turns the AutoMapper mapping into the query itself, so only the DTO's columns
        // are read. FirstOrDefaultAsync gives null when no proforma has that key. In that case
        // Data stays null and the Response is returned with no error set.
        result.Data = await data.Where(x=>x.pkfProforma == input.PkfProforma).ProjectTo<SalProformaDto>(_mapper.ConfigurationProvider)
            .FirstOrDefaultAsync();
        return result;
    }
}
