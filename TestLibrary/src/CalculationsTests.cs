using System;

using NUnit.Framework;

using Library;

namespace TestLibrary {

    /// <summary>
    /// Both tests compare the whole slot list exactly, so the order of the returned strings and
    /// their "HH:mm-HH:mm" format both matter.
    /// </summary>
    [TestFixture]
    public class CalculationsTests {

        /// <summary>
        /// Тестирует случай, когда доступного времени на периоде недостаточно для создания полной записи,
        /// что требует исключения периода полностью (не вернуть «укороченный» и оставить неиспользованное время).
        /// Проверяется корректное поведение метода AvailablePeriods для такого краевого случая.
        /// </summary>
        [Test]
        public void AvailablePeriods_NotEnoughTimeAtStart_ShouldSkipShortPeriod() {
            // Arrange
            Calculations c = new Calculations();
            TimeSpan[] slotStarts = { new TimeSpan(9, 0, 0) };
            // The booking covers 09:00-09:45, so free time starts at 09:45, not at the 30-minute
            // grid.
            int[] slotDurations = { 45 }; // 45 минут
            TimeSpan timeStart = new TimeSpan(9, 0, 0);
            TimeSpan timeEnd = new TimeSpan(12, 0, 0);
            int recordDuration = 30;


            // Act
            string[] result = c.AvailablePeriods(slotStarts, slotDurations, timeStart, timeEnd, recordDuration);
            // The free window 09:45-12:00 is 135 minutes, which gives four 30-minute slots ending
            // at 11:45; the last 15 minutes are too short and must not appear.
            string[] expected = {
                "09:45-10:15",
                "10:15-10:45",
                "10:45-11:15",
                "11:15-11:45"
            };


            // Assert
            Assert.That(expected,Is.EqualTo(result));
        }


        /// <summary>
        /// Проверяет разбиение доступных периодов интервала с разными длительностями занятых прошлых слотов.
        /// Ожидается получить последовательность непересекающихся, непрерывных свободных слотов.
        /// </summary>
        [Test]
        public void AvailablePeriods_VariousDurationsAndBusyEnd_ShouldReturnCorrectPeriods() {
            // Arrange
            Calculations c = new Calculations();
            TimeSpan[] slotStarts = {
                new TimeSpan(10, 0, 0),  // первый занятый слот начинается в 10:00 и длится 30 минут
                new TimeSpan(11, 30, 0), // второй — 11:30, 90 минут
                new TimeSpan(15, 45, 0)  // третий — 15:45, 75 минут
            };

            // Each duration pairs with the start at the same index, so the two arrays must stay
            // the same length.
            int[] slotDurations = { 30, 90, 75 };

            TimeSpan timeStart = new TimeSpan(9, 0, 0);
            // The last booking ends at 15:45 + 75 min = 17:00, exactly at day end, so nothing is
            // free after it.
            TimeSpan timeEnd = new TimeSpan(17, 0, 0);
            int recordDuration = 30;

            // Act
            string[] result = c.AvailablePeriods(slotStarts, slotDurations, timeStart, timeEnd, recordDuration);

            // 13:00-15:45 is 165 minutes: five slots up to 15:30, with a 15-minute leftover
            // skipped.
            string[] shouldBeSlots = {
                // Диапазон записей до первого занятого слота
                "09:00-09:30", "09:30-10:00",
                // Свободное время между 1 и 2 занятыми слота
                "10:30-11:00", "11:00-11:30",
                // И 2 и 3
                "13:00-13:30", "13:30-14:00", "14:00-14:30", "14:30-15:00", "15:00-15:30"
            };


            // Assert
            Assert.That(shouldBeSlots, Is.EqualTo(result));
        }

        /// <summary>
        /// Бронирования в произвольном порядке, одно вложено в другое: свободно только после конца самого длинного.
        /// </summary>
        [Test]
        public void AvailablePeriods_UnorderedAndNestedBookings_ShouldStartAfterFurthestEnd() {
            Calculations c = new Calculations();
            TimeSpan[] slotStarts = { new TimeSpan(10, 30, 0), new TimeSpan(9, 0, 0), new TimeSpan(9, 30, 0) };
            int[] slotDurations = { 30, 120, 30 };

            string[] result = c.AvailablePeriods(slotStarts, slotDurations, new TimeSpan(9, 0, 0), new TimeSpan(12, 0, 0), 30);

            Assert.That(result, Is.EqualTo(new[] { "11:00-11:30", "11:30-12:00" }));
        }

        /// <summary>
        /// Нулевая длительность записи не даёт слотов и не зацикливает метод.
        /// </summary>
        [Test]
        public void AvailablePeriods_ZeroConsultationTime_ShouldReturnNoSlots() {
            Calculations c = new Calculations();
            var call = System.Threading.Tasks.Task.Run(() =>
                c.AvailablePeriods(new TimeSpan[0], new int[0], new TimeSpan(9, 0, 0), new TimeSpan(12, 0, 0), 0));

            Assert.That(call.Wait(TimeSpan.FromSeconds(10)), Is.True);
            Assert.That(call.Result, Is.Empty);
        }
    }
}
