/*
 * Handles shift definitions and their entries: listing, checking existence and duplicate names,
 * adding, deleting, marking a definition as default or enabled, saving entry lists, and finding
 * the shift that applies now. Every method passes its arguments to the one D_Shifts held in the
 * field, returns its result unchanged and rethrows any exception with a bare throw. Definitions
 * are identified by number in isShiftExisting and CanBeDeleteShifts, but by GUID in DeleteShifts,
 * SetShiftDefault and SetShiftEffect, so callers need both identifiers. The add and delete methods
 * never run the checks themselves. A caller that wants them must call them first.
 */
using AutoScale.DAL.AWS;
using AutoScale.Model;
using System.Collections.Generic;
using System.Data;

namespace AutoScale.BLL.AWS
{
    public class B_Shifts
    {

        /// <summary>
        /// Shared by all calls on this instance. It is null when the config constructor found a key
        /// missing.
        /// </summary>
        private D_Shifts d_Shifts;

        public B_Shifts()
        {
            d_Shifts = new D_Shifts();
        }

        /// <summary>
        /// 构造函数，从配置文件里读取连接信息
        /// </summary>
        /// <param name="dicConfig">配置信息键值对</param>
        public B_Shifts(Dictionary<string, string> dicConfig)
        {
            // With either key missing, the field stays null and each method below throws
            // NullReferenceException.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_Shifts = new D_Shifts(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }

        /// <summary>
        /// 获取班次定义视图
        /// </summary>
        /// <returns>班次定义视图</returns>
        public DataTable GetShifts()
        {
            try
            {
                // The bare throw keeps the original stack trace, as in every method here.
                return d_Shifts.GetShifts();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取班次条目
        /// </summary>
        /// <param name="ShiftGuid">班次定义标识</param>
        /// <returns>班次条目表</returns>
        public DataTable GetShiftEntry(string ShiftGuid)
        {
            try
            {
                return d_Shifts.GetShiftEntry(ShiftGuid);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 确认班次是否存在
        /// </summary>
        /// <param name="ShiftNo">班次号</param>
        /// <returns>是否存在</returns>
        public bool isShiftExisting(string ShiftNo)
        {
            try
            {
                // true means the shift number is already taken. AddShifts does not check this on
                // its own.
                return d_Shifts.isShiftExisting(ShiftNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 增加班次定义
        /// </summary>
        /// <param name="sm">班次实体</param>
        public void AddShifts(ShiftsModel sm)
        {
            try
            {
                // No existence or name check runs here, so duplicates are handled only as D_Shifts
                // handles them.
                d_Shifts.AddShifts(sm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断班次定义是否可以被删除
        /// </summary>
        /// <param name="ShiftNo">班次号</param>
        /// <returns>移除结果</returns>
        public bool CanBeDeleteShifts(string ShiftNo)
        {
            try
            {
                // Takes the shift number, while DeleteShifts takes the GUID. A caller pairing the
                // two must map one identifier to the other.
                return d_Shifts.CanBeDeleteShifts(ShiftNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 删除班次定义
        /// </summary>
        /// <param name="ShiftGuid">班次定义标识</param>
        public void DeleteShifts(string ShiftGuid)
        {
            try
            {
                // Does not consult CanBeDeleteShifts, so the guard applies only if the caller ran
                // it before this.
                d_Shifts.DeleteShifts(ShiftGuid);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// 设置班次定义是否为默认班次
        /// </summary>
        /// <param name="ShiftGuid">班次定义</param>
        /// <param name="isDefault">是否为默认班次</param>
        public void SetShiftDefault(string ShiftGuid, bool isDefault)
        {
            try
            {
                // The bool goes through as given for this one GUID. Nothing here touches other
                // definitions.
                d_Shifts.SetShiftDefault(ShiftGuid, isDefault);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 设置班次定义是否启用
        /// </summary>
        /// <param name="ShiftGuid">班次定义标识</param>
        /// <param name="isEffect">是否启用</param>
        public void SetShiftEffect(string ShiftGuid, bool isEffect)
        {
            try
            {
                // Same shape as SetShiftDefault, but for the enabled flag.
                d_Shifts.SetShiftEffect(ShiftGuid, isEffect);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 检测班次是否重复
        /// </summary>
        /// <param name="ShiftGuid">班次定义标识</param>
        /// <param name="ShiftName">班次名称</param>
        /// <returns>检测结果，true为重复</returns>
        public bool isShiftNameExisting(string ShiftGuid, string ShiftName)
        {
            try
            {
                // Takes both the GUID and the name, so the check is tied to one definition rather
                // than to the name alone.
                return d_Shifts.isShiftNameExisting(ShiftGuid, ShiftName);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 增加班次条目
        /// </summary>
        /// <param name="sem">班次条目实体</param>
        public void AddShiftEntry(ShiftsEntryModel sem)
        {
            try
            {
                // The entry model is forwarded without validation.
                d_Shifts.AddShiftEntry(sem);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 删除班次条目
        /// </summary>
        /// <param name="ShiftEntryID">班次条目唯一标识</param>
        public void DeleteShiftEntry(string ShiftEntryID)
        {
            try
            {
                // Entries are removed by their own ID, which is separate from the definition GUID
                // used by DeleteShifts.
                d_Shifts.DeleteShiftEntry(ShiftEntryID);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 保存班次条目
        /// </summary>
        /// <param name="ShiftEntryList">班次条目集合</param>
        public void SaveShiftEntry(List<ShiftsEntryModel> ShiftEntryList)
        {
            try
            {
                // The whole list goes in one call. An empty list is forwarded as-is.
                d_Shifts.SaveShiftEntry(ShiftEntryList);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        ///　查询当前日期是哪一类班次 
        /// </summary>
        /// <returns>  查询当前日期是哪一类班次  </returns>
        public DataTable GetShiftEntryByDate()
        {
            try
            {
                // Takes no date argument, so the date it matches is chosen inside D_Shifts.
                return d_Shifts.GetShiftEntryByDate();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        ///　查询当前班次   
        /// </summary>
        /// <returns> 当前班次  </returns>
        public string GetShiftNameByCurTime()
        {
            try
            {
                // Returns the name as a string. What comes back when no shift covers the current
                // time is decided by D_Shifts.
                return d_Shifts.GetShiftNameByCurTime();
            }
            catch
            {
                throw;
            }
        }
    }
}
