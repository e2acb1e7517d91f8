using System;
using System.ServiceModel;
using SelbeVan.SeldaNorServiceReference;

namespace SeldaNorService
{
    /// <summary>
    /// Server side of the contract that SelbeVan.SeldaNorServiceReference.SeldaNorServiceClient calls
    /// (namespace http://tempuri.org/, actions ISeldaNorService/Calc and ISeldaNorService/AddZakazka).
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface ISeldaNorService
    {
        [OperationContract(Action = "http://tempuri.org/ISeldaNorService/Calc", ReplyAction = "http://tempuri.org/ISeldaNorService/CalcResponse")]
        void Calc(Guid PoziceID);

        [OperationContract(Action = "http://tempuri.org/ISeldaNorService/AddZakazka", ReplyAction = "http://tempuri.org/ISeldaNorService/AddZakazkaResponse")]
        TDilyPoziceEx[] AddZakazka(Guid zakazkaID);
    }
}
