/*
 * Obsolete expense line with Fecha, Motivo, Categoria, Km, Coste and file data, plus Clone,
 * field-by-field Equals and a hash. Equals compares most fields by value, but compares Categoria
 * and FileStream by reference. GetHashCode uses Id alone, so instances that are equal under Equals
 * hash alike.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    using System;
    using Gardaria.Employee.Staff.Entities.Enums;

    [Obsolete]
    public class NotaGastoLineasDto
    {
        public string Id { get; set; }
        public string NotaId { get; set; }
        public DateTime? Fecha { get; set; }
        public string FechaHTML { get; set; }
        public string Motivo { get; set; }
        public ExpenseTypeModel Categoria { get; set; }
        public Guid CategoriaId { get; set; }
        public decimal? Km { get; set; }
        public decimal? Coste { get; set; }
        public string File { get; set; }
        public string Vuelo { get; set; }

        public byte?[] FileStream { get; set; }
        /// <summary>
        /// Shallow copy: Categoria and the FileStream array are the same objects as in expenseNote,
        /// so changing them through the clone changes the source.
        /// </summary>
        public static NotaGastoLineasDto Clone(NotaGastoLineasDto expenseNote)
        {
            return new NotaGastoLineasDto()
            {
                Id= expenseNote.Id,
                NotaId=expenseNote.NotaId,
                Fecha=expenseNote.Fecha,
                FechaHTML=expenseNote.FechaHTML,
                Motivo=expenseNote.Motivo,
                Categoria=expenseNote.Categoria,
                CategoriaId=expenseNote.CategoriaId,
                Km=expenseNote.Km,
                Coste=expenseNote.Coste,
                File=expenseNote.File,
                Vuelo=expenseNote.Vuelo,
                FileStream = expenseNote.FileStream
            };
        }

        /// <summary>
        /// Id and NotaId start empty rather than null, which Equals needs because it calls Equals
        /// on them.
        /// </summary>
        public NotaGastoLineasDto()
        {
            Id = string.Empty;
            NotaId = string.Empty;
            Fecha = null;
            FechaHTML = string.Empty;
            Motivo = string.Empty;
            Categoria = null;
            CategoriaId = Guid.Empty;
            Km = null;
            Coste = null;
            File = null;
            Vuelo = null;
            FileStream = null;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is NotaGastoLineasDto))
            {
                return false;
            }
            NotaGastoLineasDto other = obj as NotaGastoLineasDto;
            // Throws if this.Id is null. A null other.Id simply makes the result false.
            if (!this.Id.Equals(other.Id))
            {
                return false;
            }
            if (!this.NotaId.Equals(other.NotaId))
            {
                return false;
            }
            // Nullable<DateTime>.Equals treats two nulls as equal, and a null and a date as
            // unequal.
            if (!this.Fecha.Equals(other.Fecha))
            {
                return false;
            }
            if (this.FechaHTML != other.FechaHTML)
            {
                return false;
            }
            if (this.Motivo != other.Motivo)
            {
                return false;
            }
            // ExpenseTypeModel has no == overload, so this is a reference check. Two separate
            // Categoria objects with the same Id still make the lines unequal.
            if (this.Categoria != other.Categoria)
            {
                return false;
            }
            if (this.CategoriaId != other.CategoriaId)
            {
                return false;
            }
            // Decimal equality is by value, so Km values of 1.0 and 1.00 compare equal.
            if (!this.Km.Equals(other.Km))
            {
                return false;
            }
            if (!this.Coste.Equals(other.Coste))
            {
                return false;
            }
            if (this.File != other.File)
            {
                return false;
            }
            if (this.Vuelo != other.Vuelo)
            {
                return false;
            }
            // Array reference check: two FileStream arrays with identical contents are still
            // unequal.
            if (this.FileStream != other.FileStream)
                return false;

            return true;
        }

        /// <summary>
        /// this.Id must be non-null here.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

    }
}
