/*
 * Validates a NtfyCategoryPropertyAddModel for creation, failing it when Title is null or empty.
 */
using CrmWebApi.Application.Features.NtfyCategoryPropertys.Commands.Create;
using FluentValidation;
using Resources.Messages;

namespace Application.Features.NtfyCategoryPropertys.Commands.Create;

public class NtfyCategoryPropertyCreateCommandValidator : AbstractValidator<NtfyCategoryPropertyAddModel>
{
    public NtfyCategoryPropertyCreateCommandValidator()
    {
        // The field name is passed as the argument to the shared Validations.Required format, so
        // the wording comes from that resource.
        RuleFor(x => x.Title).NotEmpty().WithMessage(String.Format(Validations.Required, "Title"));
    }
}
