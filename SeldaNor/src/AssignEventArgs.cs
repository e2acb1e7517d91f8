/*
 * Carries the customer chosen in the customer list to CustomerAssigned subscribers.
 */
using System;
using SelbeVan;

namespace SeldaNor
{
    public class AssignEventArgs : EventArgs
    {
        public Zakaznici AssignedCustomer { get; set; }
        public AssignEventArgs(Zakaznici anAssignedCustomer)
        {
            AssignedCustomer = anAssignedCustomer;
        }
    }
}
