/*
 * Reads and writes notification items as lists. In NotificationRepository, Reset, Update and
 * InsertOrUpdate all upsert item by item, and Find applies a filter expression to the table query.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.IRepository
{
    public interface INotificationRepository
    {
        Task<List<NotificationItem>> GetAll();
        Task Reset(List<NotificationItem> list);
        Task Update(List<NotificationItem> list);
        Task InsertOrUpdate(List<NotificationItem> list);
        Task<List<NotificationItem>> Find(Expression<Func<NotificationItem, bool>> filter);
    }
}
