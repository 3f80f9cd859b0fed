using System.Data;

namespace FormSystem.DAL.Forms
{
    public class D_Rpt_DataCollection : DalBase
    {
        /// <summary>
        /// The group of the process events that start and end the constant-temperature mixing.
        /// </summary>
        public const string ConstantTemperatureGroup = "ConstantTemperature";

        public D_Rpt_DataCollection()
        {
        }

        public D_Rpt_DataCollection(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// The orders that have collected data, with their recipes.
        /// </summary>
        public DataTable GetWorkOrder()
        {
            return Query("SELECT w.WorkOrderNo, f.FormulaCode, f.FormulaName FROM WorkOrder w LEFT JOIN Formula f ON f.GUID = w.FormulaGUID " +
                "WHERE EXISTS (SELECT 1 FROM DataCollection d WHERE d.WorkOrderNo = w.WorkOrderNo) ORDER BY w.WorkOrderNo");
        }

        public DataTable GetBatch(string sWorkOrderNo)
        {
            return Query("SELECT DISTINCT Batch FROM DataCollection WHERE WorkOrderNo = @WorkOrderNo ORDER BY Batch", P("@WorkOrderNo", sWorkOrderNo));
        }

        public DataTable GetFormulaNoAndName(string sWorkOrderNo)
        {
            return GetFormulaNoByWorkOrderNo(sWorkOrderNo, sWorkOrderNo);
        }

        /// <summary>
        /// The recipes of the two orders, a row for each.
        /// </summary>
        public DataTable GetFormulaNoByWorkOrderNo(string WorkOrderNo1, string WorkOrderNo2)
        {
            return Query("SELECT w.WorkOrderNo, f.FormulaCode, f.FormulaName FROM WorkOrder w JOIN Formula f ON f.GUID = w.FormulaGUID " +
                "WHERE w.WorkOrderNo IN (@WorkOrderNo1, @WorkOrderNo2) ORDER BY w.WorkOrderNo = @WorkOrderNo2, w.WorkOrderNo",
                P("@WorkOrderNo1", WorkOrderNo1), P("@WorkOrderNo2", WorkOrderNo2));
        }

        /// <summary>
        /// The curve of the attribute in the batch: its values in time order. The database is
        /// MariaDB whichever isuserMysql says.
        /// </summary>
        public DataTable GetCurveValues(string sAttributeID, string WorkOrderNo, string Batch, bool isuserMysql)
        {
            return Query("SELECT CreateTime, AttributeValue FROM DataCollection WHERE AttributeID = @AttributeID AND WorkOrderNo = @WorkOrderNo AND Batch = @Batch " +
                "ORDER BY CreateTime, ID", P("@AttributeID", sAttributeID), P("@WorkOrderNo", WorkOrderNo), P("@Batch", Batch));
        }

        /// <summary>
        /// The curve of the attribute on that mixer (line) and machine type: of the batch when
        /// IsByBatch, else of every batch of the orders of the same recipe.
        /// </summary>
        public DataTable GetBlenderCurveValues(string sAttributeID, string WorkOrderNo, string Batch, int BlenderNo, int MachineType, bool IsByBatch)
        {
            return Query("SELECT d.WorkOrderNo, d.Batch, d.CreateTime, d.AttributeValue FROM DataCollection d WHERE d.AttributeID = @AttributeID " +
                "AND d.LineID = @LineID AND d.MachineType = @MachineType AND (@IsByBatch AND d.WorkOrderNo = @WorkOrderNo AND d.Batch = @Batch " +
                "OR NOT @IsByBatch AND d.WorkOrderNo IN (SELECT o.WorkOrderNo FROM WorkOrder o JOIN WorkOrder w ON w.FormulaGUID = o.FormulaGUID " +
                "WHERE w.WorkOrderNo = @WorkOrderNo)) ORDER BY d.WorkOrderNo, d.Batch, d.CreateTime, d.ID",
                P("@AttributeID", sAttributeID), P("@LineID", BlenderNo), P("@MachineType", MachineType), P("@IsByBatch", IsByBatch),
                P("@WorkOrderNo", WorkOrderNo), P("@Batch", Batch));
        }

        /// <summary>
        /// How long the batch held its constant temperature: the first and last event of the
        /// ConstantTemperatureGroup and the seconds between.
        /// </summary>
        public DataTable GetConstantTemperatureTime(string WorkOrderNo, string Batch)
        {
            return Query("SELECT MIN(AttributeTime) AS StartTime, MAX(AttributeTime) AS EndTime, TIMESTAMPDIFF(SECOND, MIN(AttributeTime), MAX(AttributeTime)) AS Seconds " +
                "FROM ProcessTypeRecord WHERE WorkOrderNo = @WorkOrderNo AND Batch = @Batch AND AttributeGroup = @Group HAVING COUNT(*) > 0",
                P("@WorkOrderNo", WorkOrderNo), P("@Batch", Batch), P("@Group", ConstantTemperatureGroup));
        }

        /// <summary>
        /// How long the order's recipe sets the constant temperature to hold, and at what.
        /// </summary>
        public DataTable GetConstantTemperatureSettingTime(string WorkOrderNo, string Batch)
        {
            return Query("SELECT w.WorkOrderNo, @Batch AS Batch, t.ConstantTemperature, t.ConstantTime FROM WorkOrder w " +
                "JOIN FormulaConstantTemperature t ON t.FormulaGUID = w.FormulaGUID WHERE w.WorkOrderNo = @WorkOrderNo", P("@WorkOrderNo", WorkOrderNo), P("@Batch", Batch));
        }
    }
}
