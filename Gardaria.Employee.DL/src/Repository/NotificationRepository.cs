/*
 * Exposes notification items through BaseRepository. Reset, Update and InsertOrUpdate share one
 * body, each upserting the list item by item, without children or the upsert lock.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.Repository
{
    public class NotificationRepository : BaseRepository<NotificationItem>, INotificationRepository
    {
        public async Task<List<NotificationItem>> Find(Expression<Func<NotificationItem, bool>> filter)
        {
            // Calls the filtered overload with recursive false, so unlike GetAll it does not load
            // children recursively.
            return await GetAllWithChildrenAsync(filter);
        }

        public async Task<List<NotificationItem>> GetAll()
        {
            return await GetAllWithChildrenAsync();
        }

        public async Task InsertOrUpdate(List<NotificationItem> list)
        {
            await InsertOrUpdateAllAsync(list);
        }

        public async Task Reset(List<NotificationItem> list)
        {
            await InsertOrUpdateAllAsync(list);
        }

        public async Task Update(List<NotificationItem> list)
        {
            await InsertOrUpdateAllAsync(list);
        }
    }
}
