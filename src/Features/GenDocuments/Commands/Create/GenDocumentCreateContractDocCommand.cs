/*
 * Request for storing an exported PDF of one sales contract, selected by PkfContract. The employee
 * id and the root path travel with it to the export call in its handler.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.GenDocuments;
using CrmWebApi.Application.Common.Dtos.Weights;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Enums;
using MediatR;
using Newtonsoft.Json;

namespace CrmWebApi.Application.Features.GenDocuments.Commands.Create
{
    public class GenDocumentCreateContractDocCommand : IRequest<Response<int>>
    {
        /// <summary>
        /// This is a field, not a public property, so it stays 0 unless SetPkfEmployee is called
        /// before the command is sent.
        /// </summary>
        private int pkfEmployee;
        public string? filename { get; set; }
        public int PkfContract { get; set; }
        public int GetPkfEmployee()
        {
            return pkfEmployee;
        }

        public void SetPkfEmployee(int value)
        {
            pkfEmployee = value;
        }
        /// <summary>
        /// Passed unchanged as the root-path argument of ExportPdfDocument.
        /// </summary>
        public string RootPath { get; set; }
    }
}
