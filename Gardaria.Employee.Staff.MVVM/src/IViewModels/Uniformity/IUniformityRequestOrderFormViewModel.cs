/*
 * Contract for the order request form. Phone, the Base64 signature and the four address parts are
 * ValidatableObject<string> values beside a settable IsValidForm flag and free-text comments.
 * Bases load through an MvxNotifyTask.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity
{
    public interface IUniformityRequestOrderFormViewModel
    {
        ShoppingCartContainer ShoppingCartContainer { get; set; }
        bool IsValidForm { get; set; }
        ValidatableObject<string> Phone { get; set; }
        string Comments { get; set; }

        bool IsSignatureVisible { get; }
        /// <summary>
        /// Raw signature points as nested sequences of Xamarin.Forms Point, kept beside a
        /// validatable string form.
        /// </summary>
        IEnumerable<IEnumerable<Point>> SignaturePoints { get; set; }
        ValidatableObject<string> SignaturePointsBase64 { get; set; }

        /// <summary>
        /// The address visibility flag is settable, unlike the read-only signature visibility.
        /// </summary>
        bool IsDeliveryAddressVisible { get; set; }
        ValidatableObject<string> AddressStreet { get; set; }
        ValidatableObject<string> AddressNumber { get; set; }
        ValidatableObject<string> AddressPopulation { get; set; }
        ValidatableObject<string> AddressZipCode { get; set; }

        IMvxAsyncCommand CmdSendOrderRequest { get; }

        MvxNotifyTask LoadBasesTask { get; set; }
    }
}
