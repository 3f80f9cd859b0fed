/*
 * Manages shifts and their entries for the business layer: listing them, checking codes and names,
 * adding and deleting, setting the default and effective flags, saving entries in bulk and finding
 * the current shift's name. Each instance owns one D_Shifts, created in its constructor with or
 * without a connection string. Every method forwards to the same-named method on that object and
 * rethrows exceptions unchanged. No method runs the checks isShiftExisting, CanBeDeleteShifts or
 * isShiftNameExisting before the matching add or delete, so the caller handles that order. Shifts
 * are keyed two ways: ShiftNo for the existence and deletability checks, and a ShiftGuid string
 * for entries, deletion and flags.
 */
using FormSystem.DAL.AWS;
using FormSystem.Model;
using System;
using System.Collections.Generic;
using System.Data;
namespace FormSystem.BLL.AWS
{
    public class B_Shifts
    {
        /// <summary>
        /// The single data-access object used by every call on this instance.
        /// </summary>
        private D_Shifts d_Shifts;

        public B_Shifts()
        {
            d_Shifts = new D_Shifts();
        }
        public B_Shifts(string connectionString)
        {
            d_Shifts = new D_Shifts(connectionString);
        }
        /// <summary>
        /// 查询班次列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetShifts()
        {
            try
            {
                return d_Shifts.GetShifts();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询班次明细
        /// </summary>
        /// <param name="ShiftGuid"></param>
        /// <returns></returns>
        public DataTable GetShiftEntry(string ShiftGuid)
        {
            try
            {
                // Looks up entries by the shift's GUID string, while the existence and
                // deletability checks below use ShiftNo.
                return d_Shifts.GetShiftEntry(ShiftGuid);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断班次代码是否存在
        /// </summary>
        /// <param name="ShiftNo"></param>
        /// <returns></returns>
        public Boolean isShiftExisting(string ShiftNo)
        {
            try
            {
                return d_Shifts.isShiftExisting(ShiftNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 添加班次
        /// </summary>
        /// <param name="sm"></param>
        public void AddShifts(ShiftsModel sm)
        {
            try
            {
                d_Shifts.AddShifts(sm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 班次是否可以删除
        /// </summary>
        /// <param name="ShiftNo"></param>
        /// <returns></returns>
        public Boolean CanBeDeleteShifts(string ShiftNo)
        {
            try
            {
                // Checks by ShiftNo, but DeleteShifts takes a ShiftGuid, so a caller needs both
                // identifiers to check and then delete the same shift.
                return d_Shifts.CanBeDeleteShifts(ShiftNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 删除班次
        /// </summary>
        /// <param name="ShiftGuid"></param>
        public void DeleteShifts(string ShiftGuid)
        {
            try
            {
                d_Shifts.DeleteShifts(ShiftGuid);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 设为默认班次
        /// </summary>
        /// <param name="ShiftGuid"></param>
        /// <param name="isDefault"></param>
        public void SetShiftDefault(string ShiftGuid, bool isDefault)
        {
            try
            {
                // isDefault is passed on as given, so the same call sets or clears the flag
                // depending on its value.
                d_Shifts.SetShiftDefault(ShiftGuid, isDefault);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 班次是否生效
        /// </summary>
        /// <param name="ShiftGuid"></param>
        /// <param name="isEffect"></param>
        public void SetShiftEffect(string ShiftGuid, bool isEffect)
        {
            try
            {
                // Follows the same pattern as SetShiftDefault, for the effective flag.
                d_Shifts.SetShiftEffect(ShiftGuid, isEffect);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断班次名称是否重名
        /// </summary>
        /// <param name="ShiftName"></param>
        /// <returns></returns>
        public Boolean isShiftNameExisting(string ShiftGuid, string ShiftName)
        {
            try
            {
                // Passes on both the shift's GUID and the candidate name.
                return d_Shifts.isShiftNameExisting(ShiftGuid, ShiftName);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 添加班次明细
        /// </summary>
        /// <param name="sem"></param>
        public void AddShiftEntry(ShiftsEntryModel sem)
        {
            try
            {
                d_Shifts.AddShiftEntry(sem);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 删除班次明细
        /// </summary>
        /// <param name="ShiftEntryID"></param>
        public void DeleteShiftEntry(string ShiftEntryID)
        {
            try
            {
                // Passes the entry id on as a string.
                d_Shifts.DeleteShiftEntry(ShiftEntryID);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 保存班次明细
        /// </summary>
        /// <param name="ShiftEntryList"></param>
        public void SaveShiftEntry(List<ShiftsEntryModel> ShiftEntryList)
        {
            try
            {
                // Passes the whole list in one call, and an empty list is passed on the same way.
                d_Shifts.SaveShiftEntry(ShiftEntryList);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询按日期班次详情
        /// </summary>
        /// <returns></returns>
        public DataTable GetShiftEntryByDate()
        {
            try
            {
                // No date is passed in from this layer.
                return d_Shifts.GetShiftEntryByDate();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取班次名称（根据当前时间）
        /// </summary>
        /// <returns></returns>
        public string GetShiftNameByCurTime()
        {
            try
            {
                // No time is passed in, and this layer does not read the current time.
                return d_Shifts.GetShiftNameByCurTime();
            }
            catch
            {
                throw;
            }
        }
    }
}
