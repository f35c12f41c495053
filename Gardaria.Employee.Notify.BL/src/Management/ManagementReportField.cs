namespace Gardaria.Employee.Notify.BL.Management
{
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using Gardaria.Employee.Entities.DataModel;
    using Gardaria.Employee.Notify.BL.IManagement;
	using Gardaria.Employee.Notify.DL.IRepository;
	using WelsaLin.Domain.LineCheck.ValueObject;

    /// <summary>
    /// The report definition management.
    /// </summary>
    public class ManagementReportField : ManagementNotifyBase, IManagementReportField
    {
        private readonly IReportFieldsRepository _reportFieldRepository;
		private readonly ILineCheckQualificationRepository _qualificationsrepository;

		/// <summary>
		/// Initializes a new instance of the <see cref="ManagementReportField"/> class. 
		/// </summary>
		/// <param name="reportFieldRepository"> The report field table repository. </param>
		/// <param name="qualificationsrepository"> The qualifications repository. </param>
		public ManagementReportField(IReportFieldsRepository reportFieldRepository, ILineCheckQualificationRepository qualificationsrepository)
        {
            // Dependencies come in through the constructor here, unlike the sibling managers that
            // resolve from the IoC container.
            this._reportFieldRepository = reportFieldRepository;
			this._qualificationsrepository = qualificationsrepository;
		}

		/// <summary>
		/// The get.
		/// </summary>
		/// 
		/// <param name="section">
		/// The section id.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/>.
		/// </returns>
		public async Task<IEnumerable<ReportField>> Get(string section)
        {
            // The argument is passed straight through as the key the field repository filters by.
            return await this._reportFieldRepository.Get(section);
		}

		/// <summary>
		/// Gets the line check qualifications.
		/// </summary>
		/// <returns>The line check qualifications.</returns>
		public IEnumerable<LineCheckQualification> GetLineCheckQualifications()
		{
            // Blocks on the repository task; calling this from a thread with a synchronization
            // context can deadlock.
            return _qualificationsrepository.GetAll()
                                            .Result;
		}
	}
}
