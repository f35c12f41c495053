/*
 * Uniform order: reference number, status, date and point total, the basket products, and the
 * delivery details (base, identity and contact data, pickup address or street address, comments).
 * Products is not initialized, so it stays null until assigned.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Staff.Entities.Enums;

namespace Gardaria.Employee.Staff.Entities.DataModel.Uniformity
{
	public class Order : BaseEntity
	{
		public string ReferenceNumber { get; set; }
		public OrderStatus Status { get; set; }
		public DateTime Date { get; set; }
		public int Points { get; set; }

		public List<ProductInBasket> Products { get; set; }

		//Datos del Pedido
		public string Base { get; set; }
		public string DNI { get; set; }
		public string Mobile { get; set; }
		public string Email { get; set; }
		public string BasePickupAddress { get; set; }
		public string AddressStreet { get; set; }
		public string AddressNumber { get; set; }
		public string AddressPopulation { get; set; }
		public string AddressZipCode { get; set; }
		public string Comments { get; set; }
	}
}
