/*
 * Declares one async call that turns a ProformaCalcInputDto into a ProformaCalcDto.
 */
using CrmWebApi.Infrastructure.Helpers;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Common.Interfaces.Services.Helpers;

public interface IFeeCalculatorFromFeeAgreement
{
    Task<ProformaCalcDto> GetCalculationForFee(ProformaCalcInputDto input);
}
