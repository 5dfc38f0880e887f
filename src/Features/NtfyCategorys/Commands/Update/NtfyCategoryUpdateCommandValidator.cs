/*
 * Rejects an NtfyCategoryUpdateCommand unless its Id is above zero.
 */
using FluentValidation;

namespace CrmWebApi.Application.Features.NtfyCategorys.Commands.Update
{
    public class NtfyCategoryUpdateCommandValidator : AbstractValidator<NtfyCategoryUpdateCommand>
    {
        public NtfyCategoryUpdateCommandValidator()
        {
            // A zero Id fails both rules, but only the GreaterThan failure carries the Required
            // message.
            RuleFor(x => x.Id).NotEmpty().GreaterThan(0)
                .WithMessage(string.Format(Resources.Messages.Validations.Required, "Id"));

        }

    }
}
