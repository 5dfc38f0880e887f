/*
 * Proforma line item, mapped from SalProformaDetail through IMapFrom, carrying the parent proforma
 * key together with the SalProforma entity itself. It also holds store and goods keys, two
 * amounts, fees, discounts, weights, lock data and car attributes.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.SalProformas;

public class SalProformaDetailDto : IMapFrom<SalProformaDetail>
{
    public int PkfProformaDetail { get; set; }
    
    public int FkfProforma { get; set; }
    /// <summary>
    /// This is the domain entity rather than SalProformaDto, so the parent proforma is exposed as
    /// an entity on every detail.
    /// </summary>
    public SalProforma SalProforma { get; set; }
    
    public int FkfStore { get; set; }
    
    public int FkfGoods { get; set; }
    
    public decimal Amount1 { get; set; }
    
    public decimal Amount2 { get; set; }
    
    /// <summary>
    /// Fee and FeeCurrency are double, while the amounts, FeeAgreement and discounts are decimal,
    /// so any arithmetic that mixes them needs an explicit cast.
    /// </summary>
    public double Fee { get; set; }
    
    public  int CalcBase { get; set; }
    
    public int CarCount { get; set; }

    public int? FkfContract { get; set; }

    /// <summary>
    /// تسویه یا عدم تسویه
    /// </summary>
    public bool PayOff { get; set; }

    /// <summary>
    /// برآورد یا قطعی
    /// </summary>
    public bool Estimate { get; set; }

    public int? FKFGoodType { get; set; }

    public int CommisinFee { get; set; }

    public int? FkfUnit1 { get; set; }

    public int? FkfUnit2 { get; set; }

    /// <summary>
    /// DiscountP is an int and DiscountPercent a decimal; the two are set independently here.
    /// </summary>
    public int DiscountP { get; set; }
    public decimal DiscountPercent { get; set; }

    public decimal FeeAgreement { get; set; }
    public double FeeCurrency { get; set; }

    public decimal WeigthM { get; set; }

    public decimal WeightLength { get; set; }

    public int? FkfCommodityGoods { get; set; }

    public decimal DiscountPCur { get; set; }

    public int? LockType { get; set; }

    public string LockSerialNumber { get; set; }

    public bool? IsDirty { get; set; }

    public bool? IsDeleted { get; set; }
    /// <summary>
    /// Memo and the text fields below start as empty strings, so a newly constructed detail has no
    /// null text in them.
    /// </summary>
    public string Memo { get; set; } = "";

    public string Tracing { get; set; } = "";
    public string ColorCar { get; set; } = "";
    public string PowerCar { get; set; } = "";
    public string CapacityCar { get; set; } = "";
    public string GetDate { get; set; } = "";
}
