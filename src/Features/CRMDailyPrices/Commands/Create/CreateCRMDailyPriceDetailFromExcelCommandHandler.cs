using System.Linq;
using AutoMapper.Features;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
using CrmWebApi.Application.Features.CRMDailyPriceByActives.Queries;
using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;
using CrmWebApi.Application.Features.Treaters;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Resources;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create
{

    public class CreateCRMDailyPriceDetailFromExcelCommandHandler : BaseRequestHandler<CreateCRMDailyPriceDetailFromExcelCommandDto, Response<int>>
    {
        private readonly ISqlRunService _sqlRunner;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly ISender _mediator;
        public CreateCRMDailyPriceDetailFromExcelCommandHandler(
            ISender mediator,
            ISqlRunService sqlRunner,
            AutoMapper.IMapper mapper,
            IDateTimeProvider dateTimeProvider
            ) : base(mapper)
        {
            _sqlRunner = sqlRunner;
            _dateTimeProvider = dateTimeProvider;
            _mediator = mediator;
        }

        protected override async Task<Response<int>> HandleRequestAsync(CreateCRMDailyPriceDetailFromExcelCommandDto input, CancellationToken cancellationToken)
        {
            List<string> allErrors = new List<string>();

            var res = await _mediator.Send(new ExcelReaderCommand(input.FileStream));
            if (res.Succeeded)
            {
                int pkfCrmDailyPrice = input.PkfDailyPrice.GetValueOrDefault();
                CRMDailyPriceByIdQuery DailybyId = new CRMDailyPriceByIdQuery();

                if (input.PkfDailyPrice.GetValueOrDefault() == 0)
                {
                    var DailyByActive = new CRMDailyPriceByActiveQuery();
                    var active = await _mediator.Send(DailyByActive);
                    if (active.Succeeded && active.Data.PkfCRMDailyPrice > 0)
                    {
                        pkfCrmDailyPrice = active.Data.PkfCRMDailyPrice;
                    }
                    else
                    {
                        allErrors.Add("شناسه لیست قیمت یافت نشد");
                    }
                }

                string strData = notExistsPkfCrmDailyPrice(pkfCrmDailyPrice, input.GetAccYear(), cancellationToken);
                if (!string.IsNullOrEmpty(strData))
                    allErrors.Add(strData);

                List<CreateCRMDailyPriceDetailCommandDto> list = new List<CreateCRMDailyPriceDetailCommandDto>();
                List<UpdateCRMDailyPriceDetailCommandDto> listUpdate = new List<UpdateCRMDailyPriceDetailCommandDto>();
                var excelData = res.Data;
                foreach (var item in excelData)
                {
                    int index = -1;
                    var myNewData = new CreateCRMDailyPriceDetailCommandDto();


                    myNewData.SetPkfUser(input.GetPkfUser());
                    myNewData.FkfGood = getGoodIdByCode(item[++index].ToString(), input.GetAccYear(), cancellationToken);
                    myNewData.FkfStore = getStoreIdByCode(item[++index].ToString(), input.GetAccYear(), cancellationToken);
                    myNewData.FkfProject = getProjectIdByCode(item[++index].ToString(), input.GetAccYear(), cancellationToken);
                    int intData = 0;
                    if (item[++index] != null && int.TryParse(item[index].ToString(), out intData))
                        myNewData.Usance = intData;

                    if (item[++index] != null && int.TryParse(item[index].ToString(), out intData))
                        myNewData.UsanceWeight = intData;
                    if (item[++index] != null && int.TryParse(item[index].ToString(), out intData))
                        myNewData.SalableInventory = intData;

                    if (item[++index] != null && int.TryParse(item[index].ToString(), out intData))
                        myNewData.Fee1 = intData;

                    if (item[++index] != null && int.TryParse(item[index].ToString(), out intData))
                        myNewData.Discount1 = intData;

                    if (item[++index] != null && int.TryParse(item[index].ToString(), out intData))
                        myNewData.Fee2 = intData;

                    if (item[++index] != null && int.TryParse(item[index].ToString(), out intData))
                        myNewData.Discount2 = intData;

                    myNewData.FkfCRMDailyPrice = pkfCrmDailyPrice;
                    myNewData.validityDateInventoryStart = item[++index]?.ToString();
                    myNewData.validityDateInventoryEnd = item[++index]?.ToString();

                    List<string> errors = await checkedValidationOfData(myNewData, cancellationToken);
                    if (errors.Count == 0)
                        list.Add(myNewData);

                    allErrors.AddRange(errors);
                }
                if (allErrors.Count > 0)
                    return new Response<int>(0, allErrors);

                foreach (var item in list)
                {
                    
                    var resultCreate= await _mediator.Send(item);
                    if(!resultCreate.Succeeded)
                    {

                        UpdateCRMDailyPriceDetailCommandDto UpdateCommand = ConvertToUpdate(item,  cancellationToken);

                        var resultupdate= await _mediator.Send(UpdateCommand);
                        if (!resultupdate.Succeeded)
                            allErrors.AddRange(resultupdate.ErrorList);

                    }
                    
              }
                if (allErrors.Count > 0)
                    return new Response<int>(0, allErrors);
            }
            Response<int> result = res.Succeeded ? new Response<int>() : new Response<int>(0, res.ErrorList!);
            return result;
        }

        private   UpdateCRMDailyPriceDetailCommandDto ConvertToUpdate(CreateCRMDailyPriceDetailCommandDto item, CancellationToken cancellationToken)
        {
            string str = JsonConvert.SerializeObject(item);
            str = str.Replace("\"Description\":null", "\"Description\":\"\"");
            str = str.Replace("\"FkfCRMDailyPrice\":null", "\"FkfCRMDailyPrice\":0");
             UpdateCRMDailyPriceDetailCommandDto dtoTemp = (UpdateCRMDailyPriceDetailCommandDto)JsonConvert.DeserializeObject<UpdateCRMDailyPriceDetailCommandDto>(str);
             dtoTemp.PkfCRMDailyPriceDetail = FindDetailIdByUniuqeeData(item.FkfCRMDailyPrice.GetValueOrDefault(), dtoTemp.FkfProject, dtoTemp.FkfStore, dtoTemp.FkfGood, cancellationToken).GetValueOrDefault();
            dtoTemp.SetPkfUser(item.GetPkfUser());

             return dtoTemp;
        }

        private int? FindDetailIdByUniuqeeData(int fkfCrmDailyPrice, int fkfProject, int fkfStore, int fkfGood, CancellationToken cancellationToken)
        {
            var dataDetail = _sqlRunner.GetSqlRun(
                $"select top 1 PkfCRMDailyPriceDetail from CrmDailyPriceDetail where FkfCrmDailyPrice={fkfCrmDailyPrice} and FkfGood={fkfGood} and FkfProject={fkfProject} and FkfStore={fkfStore} order by PkfCRMDailyPriceDetail desc",
                cancellationToken).FirstOrDefault();

            return (int?)dataDetail?["PkfCRMDailyPriceDetail"];
        }

        private int getProjectIdByCode(string code, int accYear, CancellationToken cancellationToken)
        {
            var projectCode = _sqlRunner.GetSqlRun(
                 $"select pkfTreater from gentreater with(nolock) where treaterCode='{code?.Replace("'", "''")}' and accYear={accYear}",
                 cancellationToken).FirstOrDefault();

            return (int?)projectCode?["pkfTreater"] ?? 0;
        }

        private int getStoreIdByCode(string code, int accYear, CancellationToken cancellationToken)
        {
            var storeCode = _sqlRunner.GetSqlRun(
                 $"select pkfStore from salStore with(nolock) where storeCode='{code?.Replace("'", "''")}' and accYear={accYear}",
                 cancellationToken).FirstOrDefault();

            return (int?)storeCode?["pkfStore"] ?? 0;
        }

        private int getGoodIdByCode(string code, int accYear, CancellationToken cancellationToken)
        {



            var goodCode = _sqlRunner.GetSqlRun(
                 $"select pkfGood from salGoods with(nolock) where goodCode='{code?.Replace("'", "''")}' and accYear={accYear}",
                 cancellationToken).FirstOrDefault();

            return (int?)goodCode?["pkfGood"] ?? 0;
        }

        private string notExistsPkfCrmDailyPrice(int pkfCrmDailyPrice, int accyear, CancellationToken cancellationToken)
        {

            var dataofDaily = _sqlRunner.GetSqlRun($"select 1 from crmdailyprice with(nolock) where PkfCRMDailyPrice={pkfCrmDailyPrice} and accYear={accyear}", cancellationToken);

            if (dataofDaily == null || dataofDaily.Count == 0)
            {
                return $"شناسه لیست قیمت '{pkfCrmDailyPrice}' در بانک اطلاعاتی یافت نشد";
            }
            else
            {
                var maxDaily = _sqlRunner.GetSqlRun($"select max(pkfCrmDailyPrice) pkfCrmDailyPrice from crmdailyprice with(nolock) ", cancellationToken);
                if ((int)maxDaily.First()["pkfCrmDailyPrice"] != pkfCrmDailyPrice)
                    return $"شناسه لیست قیمت '{pkfCrmDailyPrice}' آخرین لیست قیمت روزانه نیست و نمی توان در آن کالا افزود.[شناسه لیست قیمت از نام فایل اکسل برداشت می شود].";
            }
            return "";

        }

        private async Task<List<string>> checkedValidationOfData(CreateCRMDailyPriceDetailCommandDto myNewData, CancellationToken cancellationToken)
        {
            string currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
            string currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");
            List<string> error = new List<string>();
            var hasGood = _sqlRunner.GetSqlRun($"select 1 from salgoods with(nolock) where pkfgood={myNewData.FkfGood}", cancellationToken);
            if (hasGood == null || hasGood.Count == 0)
                if (!error.Contains($"شناسه کالای '{myNewData.FkfGood}' شناسایی نشد."))
                    error.Add($"شناسه کالای '{myNewData.FkfGood}' شناسایی نشد.");


            var hasStore = _sqlRunner.GetSqlRun($"select 1 from salStore with(nolock) where pkfStore={myNewData.FkfStore}", cancellationToken);
            if (hasStore == null || hasStore.Count == 0)
                if (!error.Contains($"شناسه انبار '{myNewData.FkfStore}' شناسایی نشد."))
                    error.Add($"شناسه انبار '{myNewData.FkfStore}' شناسایی نشد.");

            var hasProject = _sqlRunner.GetSqlRun($"select 1 from gentreater with(nolock) where pkfTreater={myNewData.FkfProject}", cancellationToken);
            if (hasProject == null || hasProject.Count == 0)
                if (!error.Contains($"شناسه پروژه '{myNewData.FkfProject}' شناسایی نشد."))
                    error.Add($"شناسه پروژه '{myNewData.FkfProject}' شناسایی نشد.");

            if (String.Compare(myNewData.validityDateInventoryEnd, myNewData.validityDateInventoryStart) < 0)
                if (!error.Contains(string.Format(Messages.Errors.XMustBeGreaterThanY,"تاریخ پایان","تاریخ شروع")))
                    error.Add(string.Format(Messages.Errors.XMustBeGreaterThanY,"تاریخ پایان","تاریخ شروع"));

            return  error;
        }

    }
}
