/*
 * Rejects an NtfyCategoryPropertyUpdateCommand whose Id is not positive.
 */
using FluentValidation;

namespace CrmWebApi.Application.Features.NtfyCategoryPropertys.Commands.Update
{
    public class NtfyCategoryPropertyUpdateCommandValidator : AbstractValidator<NtfyCategoryPropertyUpdateCommand>
    {
        public NtfyCategoryPropertyUpdateCommandValidator()
        {
            // WithMessage binds only to GreaterThan, so a zero Id also fails NotEmpty with its
            // default text.
            RuleFor(x => x.Id).NotEmpty().GreaterThan(0)
                .WithMessage(string.Format(Resources.Messages.Validations.Required, "Id"));

        }

    }
}
