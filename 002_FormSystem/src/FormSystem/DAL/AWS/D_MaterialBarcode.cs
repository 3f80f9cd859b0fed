using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_MaterialBarcode : DalBase
    {
        public D_MaterialBarcode()
        {
        }

        public D_MaterialBarcode(string connectionString)
            : base(connectionString)
        {
        }

        public void AddBarcode(MaterialBarcodeModel mbm)
        {
            throw new NotImplementedException();
        }

        public void AddMaterialStockByManual(int AreaNo, string MaterialNo, string BucketNo, decimal dWt)
        {
            throw new NotImplementedException();
        }

        public bool BarcodeCanBeDelete(MaterialBarcodeModel mbm)
        {
            throw new NotImplementedException();
        }

        public bool CheckRubberScaleBarcode(MaterialBarcodeModel materialBarcodeModel)
        {
            throw new NotImplementedException();
        }

        public void DeleteBarcode(MaterialBarcodeModel mbm)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMaterialBarcodes(MaterialBarcodeModel mbm)
        {
            throw new NotImplementedException();
        }

        public DataTable GetParts()
        {
            throw new NotImplementedException();
        }

        public DataTable GetTankAndMaterials(string AreaNo)
        {
            throw new NotImplementedException();
        }

        public int ImportBarcode(DataTable dt, bool NeedCheckExpirationDate)
        {
            throw new NotImplementedException();
        }

        public int ImportSmallMaterialBarcode(DataTable dt, bool NeedCheckExpirationDate)
        {
            throw new NotImplementedException();
        }

        public bool IsBarcodeExsiting(MaterialBarcodeModel mbm)
        {
            throw new NotImplementedException();
        }

        public bool UpdateRubberScaleBarcode(MaterialBarcodeModel materialBarcodeModel)
        {
            throw new NotImplementedException();
        }
    }
}
