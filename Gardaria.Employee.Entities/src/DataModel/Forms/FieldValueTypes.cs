/*
 * Kinds of value a form field holds, numbered 0 to 9 in order.
 */
using System;
namespace Gardaria.Employee.Entities.DataModel.Forms
{
    public enum FieldValueTypes
    {
        Int,
        Double,
        String,
        Datetime,
        Bool,
        Object,
        Dynamic,
        Class,
        List,
        Dict,
    }
}
