/// <summary>
/// Pairs an observer, which is given its subject and has an update hook, with a subject that holds
/// language, city, address, vehicle, mileage and measure state plus two float values, with notify
/// as the trigger for observers.
/// </summary>
public interface observer
{
	void setSubject(subject obj);
	void update();
}

public interface subject
{
	void add(observer o);
	void setLanguage(int lang);
	int getLanguage();
	void notify();

	void setCity(string str);
	void setAddress(string str);
	string getCity();
	string getAddress();

	void setPrgPrzod(float val);
	float getPrgPrzod();
	void setPrgBok(float val);
	float getPrgBok();

	void setNumerRej(string str);
	string getNumerRej();
	void setMarka(string str);
	string getMarka();
	void setModel(string str);
	string getModel();
	void setPrzebieg(int val);
	int getPrzebieg();

	/// <summary>
	/// Measures are looked up by integer Id and can be set active or unactive by that Id.
	/// </summary>
	int getNumberOfMeas();
	measure getMeasure(int Id);
	void setMeasureActive(int Id);
	void setMeasureUnActive(int Id);
}
