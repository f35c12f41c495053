/*
 * Wraps a news entity for binding. It exposes the entity's date, title, body and type, with empty
 * or zero fallbacks when the entity is null, plus an image and a lazily created tap command.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Resources;

namespace Gardaria.Employee.Services.Models
{
    public class NewsItem : MvxNotifyPropertyChanged
    {
        public NewsEntity Value { get; }

        public string CreatedDateString
        {
            get
            {
                // The date is formatted with a localized resource pattern.
                return Value?.CreatedDate.ToString(AppResources.News_Cell_Date_Format) ?? string.Empty;
            }
        }

        public string Title
        {
            get
            {
                return Value?.Title ?? string.Empty;
            }
        }

        public string Body
        {
            get
            {
                return Value?.Body ?? string.Empty;
            }
        }

        public int TypeEnum
        {
            get
            {
                return Value?.Type ?? 0;
            }
        }


        private byte[] _image;
        public byte[] Image
        {
            get => _image;
            // Only subclasses can replace the image; SetProperty raises the change notification.
            protected set => SetProperty(ref _image, value);
        }

        private Lazy<IMvxAsyncCommand> _cmdOnTap;
        /// <summary>
        /// The command is created on first read; with no Lazy given it is null.
        /// </summary>
        public IMvxAsyncCommand CmdOnTap => _cmdOnTap?.Value;

        public NewsItem(NewsEntity value, byte[] image, Lazy<IMvxAsyncCommand> cmdOnTap = null)
        {
            Value = value;
            _image = image;
            _cmdOnTap = cmdOnTap;
            RaiseAllPropertiesChanged();
        }
    }
}
