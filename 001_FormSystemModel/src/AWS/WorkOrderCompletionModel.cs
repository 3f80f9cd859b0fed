/*
 * Sums up one completed batch of a work order with its weight and creation time.
 */
using System;
using System.Collections.Generic;

namespace FormSystem.Model.AWS
{
    public class WorkOrderCompletionModel
    {
        private List<WeighingRecordModel> listWeighingRecordModels = new List<WeighingRecordModel>();

        public string WorkOrderNo { get; set; }

        public int Batch { get; set; }

        public decimal BatchWeight { get; set; }

        /// <summary>
        /// No initializer, so it reads DateTime.MinValue until set.
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
}
