/*
 * Declares showing a bottom sheet of items. The title, description, cancel action and cancel text
 * are optional and default to null.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.Services.IServices
{
    public interface IBottomSheetDialogService
    {
        void ShowBottomSheet(List<IBottomSheetItem> items, string title = null, string description = null, Action cancelAction = null, string cancelButtonText = null);
    }
}
