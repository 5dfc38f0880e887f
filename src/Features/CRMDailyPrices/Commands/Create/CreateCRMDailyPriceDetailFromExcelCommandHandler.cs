/*
 * Imports price-list detail rows from an Excel stream in two passes. In the first pass
 * ExcelReaderCommand parses the stream, the target price list is resolved from the input or from
 * the active list and checked to be the newest one, and each row's codes are turned into ids by
 * raw SQL lookups and then validated. The second pass runs only when the price-list checks and
 * every row produced no error. It sends each detail as a create command and, when the create
 * fails, falls back to updating the existing matching detail. Update errors are gathered and
 * returned, but writes made before them stay in place.
 */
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
            // Collects price-list errors, row validation errors and update errors together; any
            // entry here stops or fails the import.
            List<string> allErrors = new List<string>();

            var excelRead = await _mediator.Send(new ExcelReaderCommand(input.FileStream));
            if (excelRead.Succeeded)
            {
                // GetValueOrDefault turns a null id into 0, and the next check treats that the
                // same as an explicit 0.
                int pkfCrmDailyPrice = input.PkfDailyPrice.GetValueOrDefault();
                if (input.PkfDailyPrice.GetValueOrDefault() == 0)
                {
                    var active = await _mediator.Send(new CRMDailyPriceByActiveQuery());
                    if (active.Succeeded && active.Data.PkfCRMDailyPrice > 0)
                    {
                        pkfCrmDailyPrice = active.Data.PkfCRMDailyPrice;
                    }
                    else
                    {
                        // The resolved id stays 0 here, so the existence check below also reports
                        // id 0 unless a row with that id exists.
                        allErrors.Add("شناسه لیست قیمت یافت نشد");
                    }
                }

                // An empty string means the list passed; the year comes from the private field set
                // on the input.
                string priceListError = notExistsPkfCrmDailyPrice(pkfCrmDailyPrice, input.GetAccYear(), cancellationToken);
                if (!string.IsNullOrEmpty(priceListError))
                    allErrors.Add(priceListError);

                List<CreateCRMDailyPriceDetailCommandDto> validDetails = new List<CreateCRMDailyPriceDetailCommandDto>();
                // Cells are read by position. Cells 0 to 2 hold the good, store and project codes.
                // Cells 3 to 9 hold integers: usance, usance weight, salable inventory, fee 1,
                // discount 1, fee 2 and discount 2. Cells 10 and 11 hold the validity start and
                // end text. Any later cells, such as the name columns in the export, are ignored.
                foreach (var item in excelRead.Data)
                {
                    // Starts at -1 so that each ++index yields the next cell, beginning with cell
                    // 0.
                    int index = -1;
                    var newDetail = new CreateCRMDailyPriceDetailCommandDto();


                    newDetail.SetPkfUser(input.GetPkfUser());
                    // A code with no matching row for the year gives id 0, which
                    // checkedValidationOfData then reports as not found unless a row with id 0
                    // exists.
                    newDetail.FkfGood = getGoodIdByCode(item[++index].ToString(), input.GetAccYear(), cancellationToken);
                    newDetail.FkfStore = getStoreIdByCode(item[++index].ToString(), input.GetAccYear(), cancellationToken);
                    newDetail.FkfProject = getProjectIdByCode(item[++index].ToString(), input.GetAccYear(), cancellationToken);
                    // A null or non-integer cell leaves the property at its default. TryParse
                    // writes 0 into cellValue on failure, but the assignment is skipped, so a cell
                    // holding 12.5 leaves Fee1 untouched.
                    int cellValue = 0;
                    if (item[++index] != null && int.TryParse(item[index].ToString(), out cellValue))
                        newDetail.Usance = cellValue;

                    if (item[++index] != null && int.TryParse(item[index].ToString(), out cellValue))
                        newDetail.UsanceWeight = cellValue;
                    if (item[++index] != null && int.TryParse(item[index].ToString(), out cellValue))
                        newDetail.SalableInventory = cellValue;

                    if (item[++index] != null && int.TryParse(item[index].ToString(), out cellValue))
                        newDetail.Fee1 = cellValue;

                    if (item[++index] != null && int.TryParse(item[index].ToString(), out cellValue))
                        newDetail.Discount1 = cellValue;

                    if (item[++index] != null && int.TryParse(item[index].ToString(), out cellValue))
                        newDetail.Fee2 = cellValue;

                    if (item[++index] != null && int.TryParse(item[index].ToString(), out cellValue))
                        newDetail.Discount2 = cellValue;

                    newDetail.FkfCRMDailyPrice = pkfCrmDailyPrice;
                    newDetail.validityDateInventoryStart = item[++index]?.ToString();
                    newDetail.validityDateInventoryEnd = item[++index]?.ToString();

                    List<string> errors = await checkedValidationOfData(newDetail, cancellationToken);
                    // A row with errors is left out of validDetails, but its errors are still
                    // added below and stop the whole import.
                    if (errors.Count == 0)
                        validDetails.Add(newDetail);

                    allErrors.AddRange(errors);
                }
                // Validation failures of any kind return here before anything is written.
                if (allErrors.Count > 0)
                    return new Response<int>(0, allErrors);

                foreach (var item in validDetails)
                {
                    
                    // When a create fails, its errors are discarded and the row is retried as an
                    // update of the existing detail with the same price list, project, store and
                    // good.
                    var createResult= await _mediator.Send(item);
                    if(!createResult.Succeeded)
                    {

                        UpdateCRMDailyPriceDetailCommandDto updateCommand = ConvertToUpdate(item,  cancellationToken);

                        var updateResult= await _mediator.Send(updateCommand);
                        // Only update errors are reported; creates and updates that succeeded
                        // earlier in this loop are not reversed.
                        if (!updateResult.Succeeded)
                            allErrors.AddRange(updateResult.ErrorList);

                    }
                    
              }
                if (allErrors.Count > 0)
                    return new Response<int>(0, allErrors);
            }
            // Reached either on success or when the Excel read failed; success returns an empty
            // Response with no data set.
            return excelRead.Succeeded ? new Response<int>() : new Response<int>(0, excelRead.ErrorList!);
        }

        /// <summary>
        /// Copies the create DTO's public properties into an update DTO by a JSON round trip, first
        /// rewriting a null Description to an empty string and a null FkfCRMDailyPrice to 0 in the
        /// text. The user id lives in a private field that the serializer does not write, so
        /// SetPkfUser copies it afterwards. When no matching detail exists, PkfCRMDailyPriceDetail
        /// ends up as 0.
        /// </summary>
        private   UpdateCRMDailyPriceDetailCommandDto ConvertToUpdate(CreateCRMDailyPriceDetailCommandDto item, CancellationToken cancellationToken)
        {
            string json = JsonConvert.SerializeObject(item);
            json = json.Replace("\"Description\":null", "\"Description\":\"\"");
            json = json.Replace("\"FkfCRMDailyPrice\":null", "\"FkfCRMDailyPrice\":0");
             UpdateCRMDailyPriceDetailCommandDto updateCommand = JsonConvert.DeserializeObject<UpdateCRMDailyPriceDetailCommandDto>(json);
             updateCommand.PkfCRMDailyPriceDetail = FindDetailIdByUniqueData(item.FkfCRMDailyPrice.GetValueOrDefault(), updateCommand.FkfProject, updateCommand.FkfStore, updateCommand.FkfGood, cancellationToken).GetValueOrDefault();
            updateCommand.SetPkfUser(item.GetPkfUser());

             return updateCommand;
        }

        /// <summary>
        /// Returns the newest matching detail id, meaning the highest PkfCRMDailyPriceDetail for
        /// the four keys, or null when no row comes back.
        /// </summary>
        private int? FindDetailIdByUniqueData(int fkfCrmDailyPrice, int fkfProject, int fkfStore, int fkfGood, CancellationToken cancellationToken)
        {
            var detailRow = _sqlRunner.GetSqlRun(
                $"select top 1 PkfCRMDailyPriceDetail from CrmDailyPriceDetail where FkfCrmDailyPrice={fkfCrmDailyPrice} and FkfGood={fkfGood} and FkfProject={fkfProject} and FkfStore={fkfStore} order by PkfCRMDailyPriceDetail desc",
                cancellationToken).FirstOrDefault();

            return (int?)detailRow?["PkfCRMDailyPriceDetail"];
        }

        /// <summary>
        /// Maps a project code to its pkfTreater for the given year. Single quotes are doubled
        /// inside the SQL literal, so A'1 is sent as 'A''1', and a missing row yields 0.
        /// </summary>
        private int getProjectIdByCode(string code, int accYear, CancellationToken cancellationToken)
        {
            var projectRow = _sqlRunner.GetSqlRun(
                 $"select pkfTreater from gentreater with(nolock) where treaterCode='{code?.Replace("'", "''")}' and accYear={accYear}",
                 cancellationToken).FirstOrDefault();

            return (int?)projectRow?["pkfTreater"] ?? 0;
        }

        /// <summary>
        /// Follows the same pattern as getProjectIdByCode, against salStore.storeCode for the year.
        /// </summary>
        private int getStoreIdByCode(string code, int accYear, CancellationToken cancellationToken)
        {
            var storeRow = _sqlRunner.GetSqlRun(
                 $"select pkfStore from salStore with(nolock) where storeCode='{code?.Replace("'", "''")}' and accYear={accYear}",
                 cancellationToken).FirstOrDefault();

            return (int?)storeRow?["pkfStore"] ?? 0;
        }

        /// <summary>
        /// Follows the same pattern, against salGoods.goodCode for the year.
        /// </summary>
        private int getGoodIdByCode(string code, int accYear, CancellationToken cancellationToken)
        {



            var goodRow = _sqlRunner.GetSqlRun(
                 $"select pkfGood from salGoods with(nolock) where goodCode='{code?.Replace("'", "''")}' and accYear={accYear}",
                 cancellationToken).FirstOrDefault();

            return (int?)goodRow?["pkfGood"] ?? 0;
        }

        /// <summary>
        /// Returns an error message, or an empty string when the list exists for the year and also
        /// holds the highest id in crmdailyprice. That maximum is taken across all years: with
        /// lists 5 and 7 in the table, id 5 gets the not-newest error and id 7 passes.
        /// </summary>
        private string notExistsPkfCrmDailyPrice(int pkfCrmDailyPrice, int accYear, CancellationToken cancellationToken)
        {

            var dailyPriceRows = _sqlRunner.GetSqlRun($"select 1 from crmdailyprice with(nolock) where PkfCRMDailyPrice={pkfCrmDailyPrice} and accYear={accYear}", cancellationToken);

            if (dailyPriceRows == null || dailyPriceRows.Count == 0)
            {
                return $"شناسه لیست قیمت '{pkfCrmDailyPrice}' در بانک اطلاعاتی یافت نشد";
            }
            else
            {
                var maxDailyPrice = _sqlRunner.GetSqlRun($"select max(pkfCrmDailyPrice) pkfCrmDailyPrice from crmdailyprice with(nolock) ", cancellationToken);
                if ((int)maxDailyPrice.First()["pkfCrmDailyPrice"] != pkfCrmDailyPrice)
                    return $"شناسه لیست قیمت '{pkfCrmDailyPrice}' آخرین لیست قیمت روزانه نیست و نمی توان در آن کالا افزود.[شناسه لیست قیمت از نام فایل اکسل برداشت می شود].";
            }
            return "";

        }

        /// <summary>
        /// Checks that the good, store and project ids exist and that the end date does not sort
        /// before the start date. An empty returned list means the row is valid.
        /// </summary>
        private async Task<List<string>> checkedValidationOfData(CreateCRMDailyPriceDetailCommandDto newDetail, CancellationToken cancellationToken)
        {
            string currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
            string currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");
            List<string> errors = new List<string>();
            var hasGood = _sqlRunner.GetSqlRun($"select 1 from salgoods with(nolock) where pkfgood={newDetail.FkfGood}", cancellationToken);
            if (hasGood == null || hasGood.Count == 0)
                if (!errors.Contains($"شناسه کالای '{newDetail.FkfGood}' شناسایی نشد."))
                    errors.Add($"شناسه کالای '{newDetail.FkfGood}' شناسایی نشد.");


            var hasStore = _sqlRunner.GetSqlRun($"select 1 from salStore with(nolock) where pkfStore={newDetail.FkfStore}", cancellationToken);
            if (hasStore == null || hasStore.Count == 0)
                if (!errors.Contains($"شناسه انبار '{newDetail.FkfStore}' شناسایی نشد."))
                    errors.Add($"شناسه انبار '{newDetail.FkfStore}' شناسایی نشد.");

            var hasProject = _sqlRunner.GetSqlRun($"select 1 from gentreater with(nolock) where pkfTreater={newDetail.FkfProject}", cancellationToken);
            if (hasProject == null || hasProject.Count == 0)
                if (!errors.Contains($"شناسه پروژه '{newDetail.FkfProject}' شناسایی نشد."))
                    errors.Add($"شناسه پروژه '{newDetail.FkfProject}' شناسایی نشد.");

            // String.Compare orders the values as text, so this check is meaningful only for dates
            // written in the same format. A null end sorts before any non-null start and is
            // rejected, while two nulls compare equal and pass.
            if (String.Compare(newDetail.validityDateInventoryEnd, newDetail.validityDateInventoryStart) < 0)
                if (!errors.Contains(string.Format(Messages.Errors.XMustBeGreaterThanY,"تاریخ پایان","تاریخ شروع")))
                    errors.Add(string.Format(Messages.Errors.XMustBeGreaterThanY,"تاریخ پایان","تاریخ شروع"));

            return  errors;
        }

    }
}
