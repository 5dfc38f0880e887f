/*
 * Validator for the grid field create command. Its constructor takes the field repository but
 * defines no rules, so it adds no checks of its own.
 */
using CrmWebApi.Application.Common.Dtos.GenFormGridFields;
using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using FluentValidation;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.GenFormGridFields.Commands.Create;

public class GenFormGridFieldCreateCommandValidator : AbstractValidator<GenFormGridFieldCreateCommand>
{
    public GenFormGridFieldCreateCommandValidator(IGenFormGridFieldRepository genFormGridFieldRepository)
    {
    }
}
